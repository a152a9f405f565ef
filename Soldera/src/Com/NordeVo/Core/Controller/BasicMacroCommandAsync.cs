/*
 * Runs child commands one after another as a single command. Each child's COMPLETE starts the next
 * child, and the last child's COMPLETE ends the macro with that child's data. A child's ERROR goes
 * to the base retry logic, and a retry calls _process again, which restarts from the first child.
 * Progress is reported through _setProgress as the weight of finished children over the total
 * weight.
 */
using System;
using System.Collections.Generic;

using Com.NordeVo.Core.Event;
using Com.NordeVo.Error;
using Com.NordeVo.Calls.Dto;

namespace Com.NordeVo.Core.Controller
{
    public class BasicMacroCommandAsync : BasicCommandAsync, IMacroCommandAsync
    {
        protected List<ICommandAsync> _commands;
        protected double _totalWeight;

        protected int _currentIndex;

        public BasicMacroCommandAsync() : base() { _commands = new List<ICommandAsync>(); }

        public void AddCommand(ICommandAsync cmd)
        {
            if (cmd == null) return;

            _commands.Add(cmd);
            cmd.AddEventListener(BasicEventTypes.COMPLETE, _onCmdEvent);
            cmd.AddEventListener(BasicEventTypes.ERROR, _onCmdEvent);

            _totalWeight += cmd.Weight;
        }

        #region overrides...
        public override void Dispose()
        {
            if (_commands != null)
            {
                int i = _commands.Count;
                ICommandAsync cmd;
                for(int j = 0; j < i; j++)
                {
                    cmd = _commands[j];
                    cmd.RemoveEventListener(BasicEventTypes.COMPLETE, _onCmdEvent);
                    cmd.RemoveEventListener(BasicEventTypes.ERROR, _onCmdEvent);
                }
                // Listeners are removed from each child, but the children themselves are not
                // disposed here.
                _commands = null;
            }

            _totalWeight = 0;
            base.Dispose();
        }
        #endregion

        #region private methods...
        private void _onCmdEvent(string eventType, IEventData data)
        {
            if (eventType == BasicEventTypes.ERROR)
            {
                // Only an ErrorEvent carries a CallError; any other data is passed on as a null
                // error.
                _setProcessFailure(data != null && data is ErrorEvent ? ((ErrorEvent)data).Error : null);
                return;
            }

            _currentIndex++;

            if (_currentIndex >= _commands.Count)
            {
                _setProgress(_calcProgressionRatio());
                _setProcessSuccess(data);
                return;
            }

            _processCurrentCommand();
        }
        #endregion

        #region protected methods...
        protected void _processCurrentCommand()
        {
            _setProgress(_calcProgressionRatio());

            // An empty list completes at once with no data, after reporting progress 1 because its
            // total weight is 0.
            if (_currentIndex >= _commands.Count)
            {
                _setProcessSuccess();
                return;
            }

            _commands[_currentIndex].HandleEvent(_eventType, _data);
        }

        protected override void _process(string eventType, IEventData data)
        {
            base._process(eventType, data);

            _currentIndex = 0;

            _processCurrentCommand();
        }

        protected double _calcProgressionRatio()
        {
            if (_totalWeight <= 0) return 1;

            // Children before _currentIndex are the finished ones. With weights 1, 2 and 1 (total
            // 4) and _currentIndex 2, children 0 and 1 count, giving (1 + 2) / 4 = 0.75. At index
            // 0 the result is 0.
            int max = _currentIndex - 1;
            if (max < 0) return 0;

            max = Math.Min(_commands.Count - 1, max);

            double weightSum = 0;

            for (int i = 0; i <= max; i++) weightSum += _commands[i].Weight;

            return weightSum / _totalWeight;
        }

        protected virtual void _setProgress(double progressionRatio) { }
        #endregion
    }
}
