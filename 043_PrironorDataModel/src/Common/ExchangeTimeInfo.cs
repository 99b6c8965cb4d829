/*
 * Keeps a per-exchange clock that starts from a seeded time and advances by however many
 * milliseconds Environment.TickCount moves between reads. Initial must run first to copy
 * InitialTick and IntialTime into the running state.
 */
using System;
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Common
{
    public class ExchangeTimeInfo
    {
        public string ExchangeType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string ExchangeName { get; set; }

        public Int64 DiffTime { get; set; }

        public int InitialTick { get; set; }

        public DateTime IntialTime { get; set; }

        public int LastTick { get; set; }

        private DateTime _lastTime;

        public DateTime LastTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                int newTick = Environment.TickCount;
                int dTick=0;
                // TickCount wraps from Int32.MaxValue to negative after about 24.9 days, and this
                // branch adds two MaxValue spans to bridge that jump; for example, LastTick
                // 2147483000 and newTick -2147483000 give dTick 1294.
                if(newTick<0 && LastTick>0)
                {
                    dTick = Int32.MaxValue + newTick - LastTick + Int32.MaxValue;

                }
                else
                {
                    dTick = newTick - LastTick;
                }
                // Each read moves the baseline, so the next read adds only the time passed since
                // this one.
                LastTick = newTick;
                _lastTime = _lastTime.AddMilliseconds(dTick);
                return _lastTime;

            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initial()
        {
            LastTick = InitialTick;
            _lastTime = IntialTime;
        }
    }
}
