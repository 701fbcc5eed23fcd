/*
 * Schedules repeating callbacks against Time.unscaledTime, so scaled game time does not delay
 * them. Entries live in _timerGs sorted by next fire time. Update must be called regularly: it
 * fires due entries from the head, reschedules each by reinsertion and stops at the first entry
 * not yet due. Finished or removed entries go to a static pool shared by all TimerG instances, and
 * GetItem hands them out again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENNOTIA
{
	public class TimerG
	{
		private static Queue<TimerGDate> _cache_ds = new Queue<TimerGDate>();

		private TimerGDate _temp;
		
		private int _i;
		
		public List<TimerGDate> _timerGs = new List<TimerGDate>();
		
		public void Add(TimerGDate d)
		{
			// A negative _firstTime delays the first run by one interval. The other overload
			// defaults it to 0, so the entry is due on the first Update after now.
			if (d._firstTime >= 0)
			{
				d._nextTime = Time.unscaledTime + d._firstTime;
			}
			else
			{
				d._nextTime = Time.unscaledTime + d._interval;
			}

			AddTimerG(d);
		}
				
		public TimerGDate Add(float interval, int runCount, Action<TimerGDate> runFn, float firstInterval =0)
		{
			TimerGDate date = GetItem();
			date._interval = interval;
			date._runCount = runCount;
			date._runFn = runFn;
			date._firstTime = firstInterval;
			// Example: Add(2, 3, fn) at time 10 runs fn just after 10, 12 and 14, then recycles
			// the entry. A runCount of 0 or less repeats forever.
			Add(date);
			return date;
		}

		private void AddTimerG(TimerGDate d)
		{
			if (_timerGs.Count == 0)
			{
				_timerGs.Add(d);
			}
			else
			{
				for (int i = 0; i < _timerGs.Count; i++)
				{
					// Strict less-than puts an entry after others with the same fire time, so ties
					// run in insertion order.
					if (d._nextTime < _timerGs[i]._nextTime)
					{
						_timerGs.Insert(i, d);
						break;
					}
					else
					{
						if (i == _timerGs.Count - 1)
						{
							_timerGs.Add(d);
							break;
						}
					}
				}
			}
		}


		public void Remove(TimerGDate timeGDate)
		{
			// Only flags the entry; Update drops it when its scan reaches it.
			timeGDate.isRemove = true;
		}

		public void Clear()
		{
			_timerGs.Clear();
		}

		public void Update()
		{
			_i = 0;
			// Every handled entry is removed before the index moves on, so the loop keeps
			// examining the head. An entry still overdue after rescheduling fires again in the
			// same call. For example, interval 1, due at 10 and now 12.5 gives runs for 10, 11 and
			// 12.
			for (; _i < _timerGs.Count;_i++)
			{
				_temp = _timerGs[_i];
				if (_temp.isRemove)
				{
					_timerGs.RemoveAt(_i);
					_i--;
					RecycleItem(_temp);
					continue;
				}
				if (Time.unscaledTime > _temp._nextTime)
				{
					if (_temp._runFn != null)
					{
						_temp._runFn(_temp);
					}
					// A non-positive interval reschedules to now, which the strict comparison does
					// not count as due until time advances.
					_temp._nextTime = _temp._interval > 0 ? _temp._nextTime + _temp._interval : Time.unscaledTime;
					
					// Returns if the callback shrank the list, for example through Clear, so
					// RemoveAt is not called with an index past the end.
					if (_i >= _timerGs.Count) 
						return;
					_timerGs.RemoveAt(_i);
					_i--;

					//0-表示永久运行
					if (_temp._runCount <= 0)
					{
					}
					else
					{
						_temp._runCount--;
						if (_temp._runCount <= 0)
						{
							// The recycled object can be handed out again by GetItem, so a handle
							// kept after the last run may later belong to another timer.
							RecycleItem(_temp);
							continue;
						}
					}
					//----------更新调用保存的位置：重新添加------------//
					
					AddTimerG(_temp);
				}
				else
				{
					//只要尾部都小于停止更新
					break;
				}
			}

			
		}


		public static TimerGDate GetItem()
		{
			// Both pool methods lock the shared queue because it is static and reachable from any
			// caller.
			lock (_cache_ds)
			{
				if (_cache_ds.Count > 0)
				{
					return _cache_ds.Dequeue();
				}
			}

			return new TimerGDate();
		}

		public static void RecycleItem(TimerGDate d)
		{
			d._firstTime = 0;
			d._interval = 0;
			d._runCount = 0;
			d._runFn = null;
			d._nextTime = 0;
			d.isRemove = false;
			d._ex = null;
			d._exs = null;
			d._exU = null;
			d._exUs = null;
			lock (_cache_ds)
			{
				_cache_ds.Enqueue(d);
			}
		}

		public class TimerGDate
		{
			public float _firstTime;
			
			public float _interval;
			
			public int _runCount;
			
			public Action<TimerGDate> _runFn;

			public float _nextTime;
			
			public bool isRemove = false;
			
			/// <summary>
			/// Extra slots that travel with the entry for the callback to read; TimerG only clears
			/// them on recycle.
			/// </summary>
			public object _ex;
			
			public object[] _exs;
			
			public UnityEngine.Object _exU;
			
			public UnityEngine.Object[] _exUs;
		}
	}
}
