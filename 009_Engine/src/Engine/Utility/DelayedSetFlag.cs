/*
 * A flag that reads as set only once more than the given delay has passed since the first Set;
 * later Set calls keep the first time, and Clear starts over.
 */
using System;

namespace Engine.Utility {
    public class DelayedSetFlag {
        public bool IsSet {
            get {
                return _setTime != DateTime.MinValue && DateTime.Now - _setTime > _setDelay;
            }
        }


        private DateTime _setTime   = DateTime.MinValue;
        private TimeSpan _setDelay;


        public DelayedSetFlag(TimeSpan setDelay) {
            _setDelay = setDelay;
        }
        public void Set() {
            if (_setTime == DateTime.MinValue)
                _setTime = DateTime.Now;
        }
        public void Clear() {
            if (_setTime != DateTime.MinValue)
                _setTime = DateTime.MinValue;
        }
    }
}
