namespace Engine.Tools.DShow
{
    /// <summary>
    /// <see cref="ExtDeviceBase"/>
    /// </summary>
    public enum ExtDeviceBase
    {
        /// <summary>
        /// The base value of device extension values. 
        /// </summary>
        Base = 0x1000
    }
}
