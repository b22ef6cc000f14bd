/*
 * Adds no members of its own; every field and behaviour comes from MIConfigurableSettings.
 */
using Engine.Utility;

namespace Engine.Settings
{
    public class MI2AACSettings : MIConfigurableSettings
    {
    }
}
