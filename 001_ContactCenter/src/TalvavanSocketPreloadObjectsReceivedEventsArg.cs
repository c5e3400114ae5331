/*
 * Event data that hands preloaded objects to handlers, grouped into lists keyed by Type.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using ContactCenter.Helpers;
using ContactCenter;

namespace ContactCenter
{
    public class TalvavanSocketPreloadObjectsReceivedEventsArg : EventArgs
    {
        public Dictionary<Type, List<object>> ObjectsPerType { get; set; }
    }
}
