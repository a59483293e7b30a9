/*
 * Units in which a time span value can be given: seconds or minutes.
 */
namespace Privobex.Otter.Extensibility
{
    public enum TimeSpanUnit
    {
        Seconds,
        Minutes
    }
}
