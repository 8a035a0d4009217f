/*
 * Groups one day's tracking actions: the day, the current action and an ObservableCollection of
 * actions. The collection raises change events as items are added or removed.
 */
using System;
using System.Collections.ObjectModel;

namespace OpenSunTracker.RestClient
{
    public class TrackingDay
    {
        public TrackingDay()
        {
            // The collection starts empty so callers can add actions at once; CurrentAction still
            // starts null.
            Action = new ObservableCollection<TrackingAction>();
        }

        public DateTime Day { get; set; }
        public TrackingAction CurrentAction { get; set; }
        public ObservableCollection<TrackingAction> Action { get; set; }
    }
}
