using System;

namespace ObraLix.Helpers
{
    /// <summary>
    /// The clock the app reads; tests replace Current to fix the day.
    /// </summary>
    public abstract class TimeProvider
    {
        public static TimeProvider Current { get; set; } = new DefaultTimeProvider();

        public abstract DateTime Now { get; }

        public DateTime Today => Now.Date;

        private class DefaultTimeProvider : TimeProvider
        {
            public override DateTime Now => DateTime.Now;
        }
    }
}
