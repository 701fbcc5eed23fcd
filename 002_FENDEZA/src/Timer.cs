/*
 * Counts time in fixed units driven by per-frame calls, and offers date helpers. After Start, the
 * owner calls one of CountTime, CountLocalTime or TotalTime each frame. Each adds Time.deltaTime
 * and, once a whole unit has built up, advances the count and runs the second handlers, or at the
 * end calls Stop and runs the finish handlers. Pause and Continue gate those calls and record
 * paused time for CountLocalTime. The static members format durations, build dates from int lists
 * and test a daily 05:00 boundary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace FENDEZA
{
    public class Timer
    {
        public int ID;
        public object _data;
        private List<Action<Timer>> OnFinishCount = new List<Action<Timer>>();
        private List<Action<Timer>> OnSecondAfter = new List<Action<Timer>>();
        private float _allTime =0;
        private float _unitTime = 1;
        /// <summary>
        /// Remaining countdown time, lowered by one unit per tick and reset to _allTime by Start
        /// and Stop.
        /// </summary>
        public float _countTime =0;
        /// <summary>
        /// Frame time gathered toward the next unit; the leftover after a tick carries over.
        /// </summary>
        private float _deltaTime = 0;
        float _lastTime;
        public bool _isStart = false;
        public DateTime _startTime = DateTime.MinValue;
        DateTime _endTime = DateTime.MaxValue;
        float _startFloatTime = 0;
        float _endFloatTime = 0;
        float _pauseFloatTime = 0;
        float _continueFloatTime = 0;
        /// <summary>
        /// Total seconds spent between Pause and Continue, added to the deadline that
        /// CountLocalTime checks.
        /// </summary>
        float _allPauseFloatTime = 0;
        public bool _isCount = false;
        public Timer(float allTime = 0, float unitTime = 1)
        {
            _allTime = allTime;
            _unitTime = unitTime;
        }
        public void AddFinishEvent(Action<Timer> Events)
        {
            // List.Contains compares delegates by target and method, so adding the same handler
            // twice has no effect.
            if (!OnFinishCount.Contains(Events))
            {
                OnFinishCount.Add(Events);
            }
        }
        public void AddSecondEvent(Action<Timer> Events)
        {
            if (!OnSecondAfter.Contains(Events))
            {
                OnSecondAfter.Add(Events);
            }
        }
        public void ClearFinishEvent()
        {
            OnFinishCount.Clear();
        }
        public void ClearSecondEvent()
        {
            OnSecondAfter.Clear();
        }
        public void SecondAfter()
        {
            for (int i = 0; i < OnSecondAfter.Count; i++)
            {
                OnSecondAfter[i](this);
            }
        }
        public float UnitTime
        {
            get { return _unitTime; }
            set
            {
                // Values of zero or below are logged and ignored, keeping the previous unit; the
                // constructor assigns without this check.
                if (value <= 0)
                {
                    Debug.LogError("单位时间不能小于0秒");
                }
                else _unitTime = value;
            }
        }
        public float AllTime
        {
            get { return _allTime; }
            set { _allTime = value; }
        }
        public DateTime StartTime { get { return _startTime; } }
        public DateTime EndTime { get { return _endTime; } }
        public float StartFloatTime { get { return _startFloatTime; } }
        public float EndFloatTime { get { return _endFloatTime; } }
        public void Start(Action<Timer> onStart = null)
        {
            _isCount = true;
            _deltaTime = 0;
            _allDeltaTime = 0;
            _countTime = _allTime;
            _startFloatTime = Time.time;
            _startTime = DateTime.Now;
            // End values assume no pauses; Continue does not move them.
            _endFloatTime = Time.time + _allTime;
            _endTime = DateTime.Now.AddSeconds(_allTime);
            _allPauseFloatTime = 0;
            _isStart = true;
            if (onStart != null)
            {
                onStart(this);
            }
        }
        public void Pause()
        {
            _isStart = false;
            _pauseFloatTime = Time.time;
        }
        public void Continue()
        {
            _isStart = true;
            _continueFloatTime = Time.time;
            // Example: Pause at 10 and Continue at 13 adds 3 seconds to the paused total.
            _allPauseFloatTime += (_continueFloatTime - _pauseFloatTime);
        }
        public void Stop()
        {
            // Stop resets _countTime to _allTime, so finish handlers read the full duration there,
            // not zero.
            _countTime = _allTime; 
            _deltaTime = 0;
            _isStart = false;
            _isCount = false;
        }
        public void CountLocalTime()
        {
            if (!_isStart) return;
            _deltaTime += Time.deltaTime;
            // At most one unit is counted per call. A 2.5 second frame with unit 1 ticks once and
            // leaves 1.5, which ticks again on the next call.
            if (_deltaTime < _unitTime) return;
            _countTime -= _unitTime; 
            _deltaTime -= _unitTime;
            _allDeltaTime += _unitTime;
            // The end is decided by elapsed Time.time minus paused time rather than by the tick
            // count, so the countdown ends on schedule even when ticks lag. Example: allTime 3
            // with a 2 second pause ends once 5 seconds have passed since Start.
            if ((Time.time - _startFloatTime) >= _allTime + _allPauseFloatTime)
            {
                Stop();
                for (int i = 0; i < OnFinishCount.Count; i++)
                {
                    OnFinishCount[i](this);
                }
            }
            else
            {
                for (int i = 0; i < OnSecondAfter.Count; i++)
                {
                    OnSecondAfter[i](this);
                }
            }
        }
        float _allDeltaTime =0;
        public float AllDeltaTime { get { return _allDeltaTime; } }
        public void CountTime()
        {
            if (!_isStart) return;
            _deltaTime += Time.deltaTime;
            if (_deltaTime < _unitTime) return;
            _countTime -= _unitTime;
            _deltaTime -= _unitTime;
            _allDeltaTime += _unitTime;
            // Example: allTime 3 and unit 1 run the second handlers at counts 2 and 1; at 0 the
            // timer stops and the finish handlers run.
            if (_countTime <= 0)
            {
                Stop();
                for (int i = 0; i < OnFinishCount.Count; i++)
                {
                    OnFinishCount[i](this);
                }
            }
            else
            {
                for (int i = 0; i < OnSecondAfter.Count; i++)
                {
                    OnSecondAfter[i](this);
                }
            }
        }
        public float TotalTimes { get { return _allDeltaTime; } }
        /// <summary>
        /// Counts upward without an end: only _allDeltaTime grows and only the second handlers run.
        /// </summary>
        public void TotalTime()
        {
            if (!_isStart) return;
            _deltaTime += Time.deltaTime;
            if (_deltaTime < _unitTime) return;
            _allDeltaTime += _unitTime;
            _deltaTime -= _unitTime;
            for (int i = 0; i < OnSecondAfter.Count; i++)
            {
                OnSecondAfter[i](this);
            }
        }
        public static bool IsToday(DateTime today, DateTime v)
        {
            // Compares the calendar date only; time of day is ignored.
            return (v.Year == today.Year) && (v.Month == today.Month) && (v.Day == today.Day);
        }
        /// <summary>
        /// 获取倒计时文字
        /// </summary>
        /// <param name="second">需要倒计的秒数</param>
        public static string GetCountTimeDes(int second)
        {
            string str = "";
            int day = 24 * 60 * 60;
            // Each unit takes the whole part and passes the remainder on, and units of zero are
            // left out. Example: 90061 seconds gives 1 day, 1 hour, 1 minute and 1 second. 3600
            // gives only the hour, and 0 or less gives an empty string.
            if (second >= day)
            {
                int t = second % day;
                str = str + ((second - t) / day) + "天";
                second = t;
            }
            int hour = 60 * 60;
            if (second >= hour)
            {
                int t = second % hour;
                str = str + ((second - t) / hour) + "小时";
                second = t;
            }
            int minute = 60;

            if (second >= minute)
            {
                int t = second % minute;
                str = str + ((second - t) / minute) + "分";
                second = t;
            }

            if (second > 0)
            {
                str = str + second + "秒";
            }
            return str;
        }
        public static bool IsInCanDoTime(List<int> start, List<int> end)
        {
            DateTime startTime = Timer.ListToTime(start);
            DateTime endTime = Timer.ListToTime(end);
            // Both bounds are exclusive and compared with the local clock.
            if (startTime < DateTime.Now && DateTime.Now < endTime) { return true; }
            else return false;
        }
        public static bool IsInCanDoTime(DateTime start, DateTime end)
        {
            if (start < DateTime.Now && DateTime.Now < end) { return true; }
            else return false;
        }
        public static DateTime ListToTime(List<int> list)
        {
            // Expects year, month, day, hour, minute and second in that order. With fewer than six
            // items it logs and returns the default DateTime.
            if (list.Count < 6)
            {
                Debug.LogError("列表时间条件不足！"); return new DateTime();
            }

            // A negative item takes the current value of that part, so [-1, -1, -1, 20, 0, 0]
            // means today at 20:00:00. Values DateTime cannot form make its constructor throw.
            int year = list[0] >= 0 ? list[0] : DateTime.Now.Year;
            int month = list[1] >= 0 ? list[1] : DateTime.Now.Month;
            int day = list[2] >= 0 ? list[2] : DateTime.Now.Day;
            int hour = list[3] >= 0 ? list[3] : DateTime.Now.Hour;
            int minute = list[4] >= 0 ? list[4] : DateTime.Now.Minute;
            int second = list[5] >= 0 ? list[5] : DateTime.Now.Second;
            return new DateTime(year, month, day, hour, minute, second);
        }
        public static bool CanRefreshDo(DateTime lastDoTime)
        {
            // True when the last action came before the most recent 05:00, so a daily refresh has
            // passed since then.
            return lastDoTime < GetPreRefreshTime();
        }
        public static DateTime GetPreRefreshTime()
        {
            DateTime oldTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 5, 0, 0);
            // Before 05:00 the boundary is the previous day's 05:00. Example: at 03:00 it returns
            // yesterday 05:00; at 06:00 it returns today 05:00.
            if (DateTime.Now < oldTime)
            {
                oldTime = oldTime.AddDays(-1);
            }
            return oldTime;
        }
    }
}
