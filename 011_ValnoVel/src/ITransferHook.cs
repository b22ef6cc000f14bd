namespace ValnoVel
{
	/// <summary>
	/// The transfer status notification object's contract. TransferHook is the one kind there is;
	/// callers hold the class itself.
	/// </summary>
	public interface ITransferHook
	{
	}
}
