/// <summary>
/// The controller's fader state; the engine's Fader holds the settings themselves.
/// </summary>
public sealed class FaderSettings
{
}
