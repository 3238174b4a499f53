/*
 * Contract for data that exposes a list property of signals.
 */
namespace Robo
{
    public interface IControllableData
    {
        ListProperty<SignalData> signals { get; }
    }
}
