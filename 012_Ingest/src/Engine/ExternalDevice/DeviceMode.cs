/*
 * Names transport modes for an external device; None is 0, so an unset DeviceMode field reads as
 * None.
 */
namespace Engine.ExternalDevice
{
  public enum DeviceMode
  {
    None,
    StandBy,
    Eject,
    Play,
    Stop,
    Pause,
    Rew,
    FF,
    RewShuttle,
    FFShuttle,
    RewJog,
    FFJog,
    StepFF,
    StepRew,
    Cueup,
    PlayFastestFwd,
    PlaySlowestFwd,
    PlayFastestRev,
    PlaySlowestRev,
    RevPlay,
    RewFastest,
    _Shuttle,
    _Preroll,
    _Jog,
    Record
  }
}
