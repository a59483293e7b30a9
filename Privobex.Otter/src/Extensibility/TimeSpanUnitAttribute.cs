/*
 * Records the unit of a numeric property and converts a value in that unit into a TimeSpan, e.g.
 * 1.5 with Minutes gives 90 seconds.
 */
using System;

namespace Privobex.Otter.Extensibility
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class TimeSpanUnitAttribute : Attribute
    {
        public TimeSpanUnitAttribute(TimeSpanUnit unit)
        {
            this.Unit = unit;
        }

        public TimeSpanUnit Unit { get; }

        public TimeSpan GetTimeSpan(double value)
        {
            switch (this.Unit)
            {
                case TimeSpanUnit.Seconds:
                    return TimeSpan.FromSeconds(value);
                case TimeSpanUnit.Minutes:
                    return TimeSpan.FromMinutes(value);
                default:
                    // Only Seconds and Minutes are handled; any other unit value throws here.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
