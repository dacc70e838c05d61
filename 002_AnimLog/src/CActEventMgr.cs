/*
 * Buffers action-game events as self-contained copies and replays them once per Exec call.
 * PushEvent snapshots the event head and copies a byte block whose length comes from
 * s_act_event_size_tbl. Exec drains the queue, and Dispatch rebuilds the matching struct through
 * Read before calling the handler in ActMain, a player object or CActFlyManager. The queue is a
 * static list made lazily, so neither Create nor Init has to run before the first push.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// Queue of the action game's events. PushEvent keeps a copy of an event (head and data, the data
/// laid out as s_act_event_size_tbl gives for its id); Exec hands the events that came from other
/// players to their handlers, in the order they were pushed. An event of this player was already
/// handled where it was made.
/// </summary>
public class CActEventMgr
{
	/// <summary>
	/// One queued event: its own copy of the head and the raw bytes of its data, so nothing in the
	/// entry points back at the caller's memory after PushEvent returns.
	/// </summary>
	private class Entry
	{
		public	ActEventBase	ev_base;
		/// <summary>
		/// Always s_act_event_size_tbl[id] bytes long, and left zero-filled when PushEvent got a
		/// null pointer.
		/// </summary>
		public	byte[]			data;
	}

	//	イベント別のデータサイズ（ACT_EVENT順）
	public static int[]		s_act_event_size_tbl = {
		Marshal.SizeOf(typeof(ActEvent_SYNC_INIT)),
		Marshal.SizeOf(typeof(ActEvent_SYNC_START)),
		Marshal.SizeOf(typeof(ActEvent_SET_POS)),
		Marshal.SizeOf(typeof(ActEvent_DAMAGE)),
		Marshal.SizeOf(typeof(ActEvent_DEAD)),
		Marshal.SizeOf(typeof(ActEvent_ALIVE)),
		Marshal.SizeOf(typeof(ActEvent_IKARI)),
		Marshal.SizeOf(typeof(ActEvent_CHANGE_TGT)),
		Marshal.SizeOf(typeof(ActEvent_SKILL_CHANGE)),
		Marshal.SizeOf(typeof(ActEvent_FLY_HIT_COUNT)),
		Marshal.SizeOf(typeof(ActEvent_NEXT_IN)),
		Marshal.SizeOf(typeof(ActEvent_DOOR_IN_OPEN)),
		Marshal.SizeOf(typeof(ActEvent_HEAL_STONE_GET)),
		Marshal.SizeOf(typeof(ActEvent_TAKARA_GET)),
		Marshal.SizeOf(typeof(ActEvent_GAME_OVER)),
		Marshal.SizeOf(typeof(ActEvent_EXIT)),
		Marshal.SizeOf(typeof(ActEvent_CHAT)),
		Marshal.SizeOf(typeof(ActEvent_CONTINUE_FRIEND_SEND)),
		Marshal.SizeOf(typeof(ActEvent_CONTINUE_FRIEND_RECV)),
		Marshal.SizeOf(typeof(ActEvent_HANYOU)),
		Marshal.SizeOf(typeof(ActEvent_DEBUG_SKILL_CHANGE)),
	};

	/// <summary>
	/// Null until Create and again after Release; PushEvent and Init recreate it, while Exec does
	/// nothing as long as it is null.
	/// </summary>
	private	static	List<Entry>	s_queue = null;

	//--------------------------------------------------
	public static void Create()
	{
		s_queue = new List<Entry>();
	}

	//--------------------------------------------------
	public static void Init()
	{
		if (s_queue == null) {
			Create();
		}
		// Drops any events still waiting, so events pushed before Init are never dispatched.
		s_queue.Clear();
	}

	//--------------------------------------------------
	public static void Release()
	{
		// Pending events go with the list; a later PushEvent starts a fresh queue.
		s_queue = null;
	}

	//--------------------------------------------------
	//	イベント登録（データはコピーして保持する）
	public static void PushEvent(ActEventBase ev_base, IntPtr data)
	{
		if (s_queue == null) {
			Create();
		}
		Entry entry = new Entry();
		// Copies the four head fields one by one into a new ActEventBase, so the entry keeps the
		// values they had at push time.
		entry.ev_base = new ActEventBase();
		entry.ev_base.id = ev_base.id;
		entry.ev_base.flag = ev_base.flag;
		entry.ev_base.send_player_id = ev_base.send_player_id;
		entry.ev_base.unique_id = ev_base.unique_id;
		// The id indexes the size table directly, so the table's order must follow ACT_EVENT; an
		// id outside its 21 entries throws here, before anything is queued.
		int size = s_act_event_size_tbl[(int)ev_base.id];
		entry.data = new byte[size];
		// With a null pointer the zero-filled buffer is kept and the event still queues; otherwise
		// data must point at no fewer than size readable bytes.
		if (data != IntPtr.Zero && size > 0) {
			Marshal.Copy(data, entry.data, 0, size);
		}
		s_queue.Add(entry);
	}

	//--------------------------------------------------
	public static void Exec()
	{
		if (s_queue == null) {
			return;
		}
		// Takes a snapshot and empties the queue before dispatching, so events pushed by a handler
		// during this loop wait for the next Exec instead of changing the list being walked.
		Entry[] list = s_queue.ToArray();
		s_queue.Clear();
		foreach (Entry entry in list) {
			// Events sent by this player are removed without dispatch. Example: with m_self_id 1
			// and a queue sent by players 0, 1 and 2, only the events from 0 and 2 reach Dispatch,
			// in that order.
			if (entry.ev_base.send_player_id == ActDef.m_self_id) {
				continue;
			}
			Dispatch(entry);
		}
	}

	//--------------------------------------------------
	private static T Read<T>(Entry entry) where T : struct
	{
		// An empty buffer, from a struct of size zero, yields the default T.
		if (entry.data.Length == 0) {
			return new T();
		}
		// Pins the array so the garbage collector cannot move it while PtrToStructure reads from
		// its address; the finally releases the pin even if the read throws.
		GCHandle handle = GCHandle.Alloc(entry.data, GCHandleType.Pinned);
		try {
			return Marshal.PtrToStructure<T>(handle.AddrOfPinnedObject());
		} finally {
			handle.Free();
		}
	}

	//--------------------------------------------------
	private static void Dispatch(Entry entry)
	{
		ActEventBase ev_base = entry.ev_base;
		switch (ev_base.id) {
		case ACT_EVENT.SYNC_INIT:
			ActMain.RecvSyncInitData(Read<ActEvent_SYNC_INIT>(entry));
			break;
		case ACT_EVENT.SYNC_START:
			ActMain.RecvSyncStartData(Read<ActEvent_SYNC_START>(entry));
			break;
		case ACT_EVENT.SET_POS:
			ActMain.Event_SET_POS(ev_base, Read<ActEvent_SET_POS>(entry));
			break;
		case ACT_EVENT.DAMAGE:
			{
				ActEvent_DAMAGE data = Read<ActEvent_DAMAGE>(entry);
				// Only hits on players are handled here; chara_idx indexes m_player directly and
				// an empty slot is skipped.
				if (data.chara_type == ACT_CHARA_TYPE.PLAYER && ActMain.m_player[data.chara_idx] != null) {
					ActMain.m_player[data.chara_idx].Event_DAMAGE(ev_base, data);
				}
			}
			break;
		case ACT_EVENT.DEAD:
			{
				ActEvent_DEAD data = Read<ActEvent_DEAD>(entry);
				if (data.chara_type == ACT_CHARA_TYPE.PLAYER && ActMain.m_player[data.chara_idx] != null) {
					ActMain.m_player[data.chara_idx].Event_DEAD(data);
				}
			}
			break;
		case ACT_EVENT.ALIVE:
			ActMain.Event_ALIVE(ev_base, Read<ActEvent_ALIVE>(entry));
			break;
		case ACT_EVENT.IKARI:
			ActMain.Event_IKARI_ALL(Read<ActEvent_IKARI>(entry));
			break;
		case ACT_EVENT.CHANGE_TGT:
			//	受信側の処理なし
			break;
		case ACT_EVENT.SKILL_CHANGE:
			// Unlike DAMAGE and EXIT, the player index here comes from the sender id in the head,
			// not from a field of the data.
			if (ActMain.m_player[ev_base.send_player_id] != null) {
				ActMain.m_player[ev_base.send_player_id].Event_SKILL_CHANGE(ev_base, Read<ActEvent_SKILL_CHANGE>(entry));
			}
			break;
		case ACT_EVENT.FLY_HIT_COUNT:
			CActFlyManager.Event_FLY_HIT_COUNT(ev_base, Read<ActEvent_FLY_HIT_COUNT>(entry));
			break;
		case ACT_EVENT.NEXT_IN:
			ActMain.Event_NEXT_IN(ev_base, Read<ActEvent_NEXT_IN>(entry));
			break;
		case ACT_EVENT.DOOR_IN_OPEN:
			ActMain.Event_DOOR_IN_OPEN(ev_base, Read<ActEvent_DOOR_IN_OPEN>(entry));
			break;
		case ACT_EVENT.HEAL_STONE_GET:
			ActMain.Event_HEAL_STONE_GET(ev_base, Read<ActEvent_HEAL_STONE_GET>(entry));
			break;
		case ACT_EVENT.TAKARA_GET:
			ActMain.Event_TAKARA_GET(ev_base, Read<ActEvent_TAKARA_GET>(entry));
			break;
		case ACT_EVENT.GAME_OVER:
			ActMain.Event_GAME_OVER(ev_base, Read<ActEvent_GAME_OVER>(entry));
			break;
		case ACT_EVENT.EXIT:
			{
				ActEvent_EXIT data = Read<ActEvent_EXIT>(entry);
				// The leaving player is named by player_idx in the data, not by the sender in the
				// head.
				if (ActMain.m_player[data.player_idx] != null) {
					ActMain.m_player[data.player_idx].Event_EXIT();
				}
			}
			break;
		case ACT_EVENT.CHAT:
			ActMain.Event_CHAT(ev_base, Read<ActEvent_CHAT>(entry));
			break;
		case ACT_EVENT.CONTINUE_FRIEND_SEND:
			ActMain.Event_CONTINUE_FRIEND_SEND(ev_base, Read<ActEvent_CONTINUE_FRIEND_SEND>(entry));
			break;
		case ACT_EVENT.CONTINUE_FRIEND_RECV:
			ActMain.Event_CONTINUE_FRIEND_RECV(ev_base, Read<ActEvent_CONTINUE_FRIEND_RECV>(entry));
			break;
		case ACT_EVENT.HANYOU:
			ActMain.Event_HANYOU(ev_base, Read<ActEvent_HANYOU>(entry));
			break;
		case ACT_EVENT.DEBUG_SKILL_CHANGE:
			ActMain.Event_DEBUG_SKILL_CHANGE(ev_base, Read<ActEvent_DEBUG_SKILL_CHANGE>(entry));
			break;
		// Any id without a case is dropped with no effect.
		default:
			break;
		}
	}
}
