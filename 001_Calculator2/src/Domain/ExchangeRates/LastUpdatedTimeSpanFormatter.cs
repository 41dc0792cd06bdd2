/*
 * Turns the age of the exchange rates into a localized message. It picks the largest unit whose
 * total reaches two and fills the loaded string with the whole number of that unit.
 */
using System;
using Calculator2.Domain.Resources;
using Calculator2.Views.Resources;

namespace Calculator2.Domain.ExchangeRates
{
    internal class LastUpdatedTimeSpanFormatter
    {
        private readonly IResourceLoader _resourceLoader;

        public LastUpdatedTimeSpanFormatter(IResourceLoader resourceLoader)
        {
            _resourceLoader = resourceLoader;
        }

        public string Format(TimeSpan timeSpan)
        {
            // Checks run from days down to seconds. For example, 50 hours gives a TotalDays of
            // 2.08 and uses the days text with 2. 90 minutes fails the hours check at 1.5 and uses
            // the minutes text with 90.
            if (timeSpan.TotalDays >= 2)
            {
                return string.Format(_resourceLoader.GetString(ResourceKey.ProgressIndicatorLastUpdatedDaysAgo),
                    Math.Floor(timeSpan.TotalDays));
            }

            if (timeSpan.TotalHours >= 2)
            {
                return string.Format(_resourceLoader.GetString(ResourceKey.ProgressIndicatorLastUpdatedHoursAgo),
                    Math.Floor(timeSpan.TotalHours));
            }

            if (timeSpan.TotalMinutes >= 2)
            {
                return string.Format(_resourceLoader.GetString(ResourceKey.ProgressIndicatorLastUpdatedMinutesAgo),
                    Math.Floor(timeSpan.TotalMinutes));
            }

            if (timeSpan.TotalSeconds >= 2)
            {
                return string.Format(_resourceLoader.GetString(ResourceKey.ProgressIndicatorLastUpdatedSecondsAgo), 
                    Math.Floor(timeSpan.TotalSeconds));
            }

            // Anything under two seconds, including a negative span, counts as up to date.
            return _resourceLoader.GetString(ResourceKey.ProgressIndicatorRatesUpToDate);
        }
    }
}
