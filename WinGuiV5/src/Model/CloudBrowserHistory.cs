using System.Collections.Generic;

namespace WinGuiV5.Model
{
    /// <summary>
    /// Back and forward history of the cloud browser. Stepping in after stepping back drops the
    /// forward part, as in a web browser. At either end a step returns the current location.
    /// </summary>
    public class CloudBrowserHistory
    {
        private readonly List<CloudBrowserState> _states = new List<CloudBrowserState>();
        private int _current = -1;

        public void StepIn(CloudBrowserState state)
        {
            if (_current >= 0 && Equals(_states[_current], state))
            {
                return;
            }

            _states.RemoveRange(_current + 1, _states.Count - _current - 1);
            _states.Add(state);
            _current = _states.Count - 1;
        }

        public CloudBrowserState StepBack()
        {
            if (_current > 0)
            {
                _current--;
            }

            return _current >= 0 ? _states[_current] : null;
        }

        public CloudBrowserState StepForward()
        {
            if (_current < _states.Count - 1)
            {
                _current++;
            }

            return _current >= 0 ? _states[_current] : null;
        }
    }
}
