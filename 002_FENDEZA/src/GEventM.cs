/*
 * Implements an event registry in which handlers are registered per owner and keyed either by a
 * string name or by an integer ID. Firing an ID queues the matching handlers instead of calling
 * them. Queued entries are wrapped in GEvent and taken out one at a time through RunData_Get, and
 * the caller runs each one. Registrations are indexed by owner, by name and by ID, and all three
 * indexes are updated under one lock. Removal works only by owner and also clears that owner's
 * enable flag.
 */
using System;
using System.Collections.Generic;

namespace FENDEZA
{
	/// <summary>
	/// The wrapper passed to a handler, so the callback can reach its registration (owner and
	/// arguments) through _event.
	/// </summary>
	public class GEvent
	{
		public GEventRun _event;

		public void Run()
		{
			_event.Run(this);
		}
	}

	public class GEventM
	{
		private static GEventM _i;
		public Queue<GEvent> _runData = new Queue<GEvent>();
		private object _lock_runData = new object();
		/// <summary>
		/// Per-owner flag: AddEventData sets it to true and RemoveEventByOwner removes it;
		/// IsEnableEvent reports false for owners it does not know.
		/// </summary>
		private Dictionary<object, bool> _data_enable = new Dictionary<object, bool>();
		private Dictionary<object, List<GEventRun>> _data_owner = new Dictionary<object, List<GEventRun>>();
		private Dictionary<string, List<GEventRun>> _data_eventName = new Dictionary<string, List<GEventRun>>();
		private Dictionary<int, List<GEventRun>> _data_eventID = new Dictionary<int, List<GEventRun>>();

		private object _lockObj = new object();

		private Queue<GEventRun> _tp_run = new Queue<GEventRun>();

		public static GEventM I
		{
			get
			{
				if (_i == null)
					_i = new GEventM();
				return _i;
			}
		}

		/// <summary>
		/// Replaces the shared instance with a new empty one, dropping every registration and
		/// pending event held by the old one.
		/// </summary>
		public static void Dispose()
		{
			_i = new GEventM();
		}

		/// <summary>
		/// Returns null when nothing is queued, otherwise the oldest event.
		/// </summary>
		public GEvent RunData_Get()
		{
			if (_runData.Count == 0)
			{
				return null;
			}
			else
				lock (_lock_runData)
				{
					return _runData.Dequeue();
				}
		}

		public void RunData_Add(GEventRun d)
		{
			GEvent evt = new GEvent();
			evt._event = d;
			lock (_lock_runData)
			{
				_runData.Enqueue(evt);
			}
		}

		/// <summary>
		/// C# lock is reentrant, so AddEventData can call this while it already holds _lockObj
		/// without blocking.
		/// </summary>
		public void EnableEvent(object e, bool bln)
		{
			lock (_lockObj)
				if(_data_enable.ContainsKey(e))
				{
					_data_enable[e] = bln;
				}else{
					_data_enable.Add(e, bln);
				}
		}

		public bool IsEnableEvent(object e)
		{
            lock (_lockObj)
				if (_data_enable.ContainsKey(e))
				{
					return _data_enable[e];
				}
			return false;
		}

		/// <summary>
		/// Name-keyed registration; _eventID stays 0.
		/// </summary>
		public GEventRun AddEvent(object e , string eventName , Action<GEvent> fn , params object[] fArgs)
		{
			GEventRun data = new GEventRun();
			data._owner = e;
			data._eventName = eventName;
			data._fn = fn;
			data._fArgs = fArgs;
			AddEventData(data);
			return data;
		}

		/// <summary>
		/// ID-keyed registration; _eventName stays empty, and that is what routes the entry into
		/// the ID index.
		/// </summary>
		public GEventRun AddEvent(object e , int eventID , Action<GEvent> fn , params object[] fArgs)
		{
			GEventRun data = new GEventRun();
			data._owner = e;
			data._eventID = eventID;
			data._fn = fn;
			data._fArgs = fArgs;
			AddEventData(data);
			return data;
		}

		/// <summary>
		/// Ignores a registration that duplicates one the owner already has. An existing entry with
		/// a positive ID matches on ID and delegate, and any other entry matches on name and
		/// delegate. If owner A registers ID 5 with handler f twice, one entry is stored, but
		/// AddEvent still returns the second object, which is not stored.
		/// </summary>
		private void AddEventData(GEventRun e)
		{
			lock(_lockObj)
			{
				List<GEventRun> runList;
				if (_data_owner.ContainsKey(e._owner))
				{
					runList = _data_owner[e._owner];
					for(int i = 0 ; i < runList.Count ;i++)
					{
						GEventRun run = runList[i];
						if(run._eventID>0)
						{
							if(run._eventID == e._eventID && run._fn == e._fn)
								return;
						}else{
							if(run._eventName == e._eventName && run._fn == e._fn)
								return;
						}
					}
				}else{
					runList = new List<GEventRun>();
					_data_owner[e._owner] = runList;
				}
				runList.Add(e);
				EnableEvent(e._owner, true);

				// An empty name marks the entry as ID-keyed, so it goes into the ID index; any
				// other entry goes into the name index.
				if (e._eventName == string.Empty)
				{
					if (_data_eventID.ContainsKey(e._eventID))
					{
						runList = _data_eventID[e._eventID];
					}
					else
					{
						runList = new List<GEventRun>();
						_data_eventID[e._eventID] = runList;
					}
					runList.Add(e);
				}
				else
				{
					if (_data_eventName.ContainsKey(e._eventName))
					{
						runList = _data_eventName[e._eventName];
					}
					else
					{
						runList = new List<GEventRun>();
						_data_eventName[e._eventName] = runList;
					}
					runList.Add(e);
				}
			}
		}

		/// <summary>
		/// Removes the owner's index entry and enable flag, then removes each of its registrations
		/// from the name or ID list it was indexed under; a per-key list stays in its dictionary
		/// even after it becomes empty.
		/// </summary>
		public void RemoveEventByOwner(object e)
		{
			lock (_lockObj)
			{
				if (!_data_owner.ContainsKey(e))
					return;

				List<GEventRun> runList;
				runList = _data_owner[e];
				_data_owner.Remove(e);

				if (_data_enable.ContainsKey(e))
					_data_enable.Remove(e);


				for (int i=0;i<runList.Count;i++)
				{
					GEventRun run = runList[i];
					List<GEventRun> eventList;
					if (run._eventName == string.Empty)
					{
						if (!_data_eventID.ContainsKey(run._eventID))
						{
							continue;
						}
						eventList = _data_eventID[run._eventID];
						eventList.Remove(run);

					}
					else
					{
						if (!_data_eventName.ContainsKey(run._eventName))
						{
							continue;
						}
						eventList = _data_eventName[run._eventName];
						eventList.Remove(run);
					}
				}
			}
		}

		/// <summary>
		/// Queues the stored registrations themselves, so _runArgs keeps whatever it already held;
		/// an unknown ID does nothing.
		/// </summary>
		public void RunEvent(int eventID)
		{
			List<GEventRun> runList;
			lock (_lockObj)
				if (!_data_eventID.ContainsKey(eventID))
					return;
				else
					runList = _data_eventID[eventID];

			for (int i = 0; i < runList.Count;i++)
			{
				GEventRun run = runList[i];
				RunData_Add(run);
			}
		}

		/// <summary>
		/// Like RunEvent, but queues a copy of each registration that carries runArgs, so handlers
		/// see this call's arguments and the stored entry is left unchanged. Only the ID index is
		/// consulted.
		/// </summary>
		public void RunNewEvent(int eventID , params object[] runArgs)
		{
			List<GEventRun> runList;
			lock (_lockObj)
				if (!_data_eventID.ContainsKey(eventID))
					return;
				else
					runList = _data_eventID[eventID];

			for (int i = 0; i < runList.Count; i++)
			{
				GEventRun run = runList[i];
				GEventRun run2 = new GEventRun();
				run2._eventID = run._eventID;
				run2._eventName = run._eventName;
				run2._fArgs = run._fArgs;
				run2._runArgs = runArgs;
				run2._fn = run._fn;
				run2._owner = run._owner;
				RunData_Add(run2);

			}
		}
	}

	/// <summary>
	/// One registration: owner, a name or an ID, the handler, the arguments fixed at registration
	/// (_fArgs) and the arguments supplied when fired (_runArgs).
	/// </summary>
	public class GEventRun
	{
		public object _owner;
		public string _eventName = string.Empty;
		public int _eventID = 0;
		public Action<GEvent> _fn;
		public object[] _fArgs;
		public object[] _runArgs;

		/// <summary>
		/// Does nothing when no handler is set.
		/// </summary>
		public void Run(GEvent e)
		{
			if (_fn != null)
				_fn(e);
		}
	}
}
