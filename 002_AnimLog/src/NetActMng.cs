/*
 * Static state is shared between the game thread and one reader thread. Only the receive queue
 * goes through s_lock every time; s_term is set under it only in ReadLoop and TermFinish. Calls
 * that send (SetResurrection, SetFloorClear, SetFloorExit, GetTreasureBox, TermRequest) open the
 * connection on first use. Replies are turned into state only when Exec runs, which IsAbort and
 * RecvResurrection do for the caller. A run ends with TermRequest, polling IsTerm, then
 * TermFinish, which resets every field for the next run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// Connection of the action game to the action server (ServerComWork.stActFqdn : stActPort). It
/// connects on the first request, sends each request as one text line and reads the server's lines
/// on a thread of its own; Exec (and the Recv/Is calls) takes in what came. A lost connection
/// marks the run as aborted. Lines sent: "RESURRECTION world user count", "FLOOR_CLEAR floor",
/// "FLOOR_EXIT", "TREASURE uniq floor idx", "TERM". Lines read: "RESURRECTION result" (1 ok,
/// 2 already, 3 friend left, else ng), "LEAVE player", "TERM".
/// </summary>
public class NetActMng
{
	private	static	TcpClient				s_client			= null;
	private	static	StreamWriter			s_writer			= null;
	private	static	Thread					s_thread			= null;
	private	static	Queue<string>			s_recv				= new Queue<string>();
	private	static	object					s_lock				= new object();
	private	static	bool					s_abort				= false;
	private	static	bool					s_term_request		= false;
	private	static	bool					s_term				= false;
	private	static	int						s_resurrection_ret	= 0;
	/// <summary>
	/// Indexed by the player number of a "LEAVE" line; numbers outside 0 to CLIENT_MAX-1 are
	/// dropped by Exec.
	/// </summary>
	private	static	bool[]					s_player_leave		= new bool[ActDef.CLIENT_MAX];

	//--------------------------------------------------
	private static bool Connect()
	{
		// An existing client is never reconnected; after an abort every Send is skipped until
		// TermFinish clears s_client.
		if (s_client != null) {
			return !s_abort;
		}
		int port = 0;
		// A missing host or a port that does not parse aborts the run without opening a socket.
		if (string.IsNullOrEmpty(ServerComWork.stActFqdn) || !int.TryParse(ServerComWork.stActPort, out port)) {
			s_abort = true;
			return false;
		}
		try {
			s_client = new TcpClient();
			s_client.Connect(ServerComWork.stActFqdn, port);
			NetworkStream stream = s_client.GetStream();
			s_writer = new StreamWriter(stream);
			// Each WriteLine leaves at once instead of waiting in the writer's buffer.
			s_writer.AutoFlush = true;
			StreamReader reader = new StreamReader(stream);
			// A background thread, so a blocked ReadLine does not keep the process alive.
			s_thread = new Thread(() => ReadLoop(reader));
			s_thread.IsBackground = true;
			s_thread.Start();
		} catch (Exception e) {
			Debug.LogWarning("NetActMng: " + e.Message);
			s_abort = true;
			return false;
		}
		return true;
	}

	//--------------------------------------------------
	private static void ReadLoop(StreamReader reader)
	{
		try {
			string line;
			while ((line = reader.ReadLine()) != null) {
				lock (s_lock) {
					s_recv.Enqueue(line);
				}
			}
		} catch (Exception) {
		}
		// Reached when the server closes the stream or a read fails. TermFinish sets s_term first,
		// so its own Close is not taken as an abort.
		lock (s_lock) {
			if (!s_term) {
				s_abort = true;
			}
		}
	}

	//--------------------------------------------------
	private static void Send(string line)
	{
		if (!Connect()) {
			return;
		}
		try {
			s_writer.WriteLine(line);
		} catch (Exception e) {
			Debug.LogWarning("NetActMng: " + e.Message);
			s_abort = true;
		}
	}

	//--------------------------------------------------
	//	受信した行を処理する
	public static void Exec()
	{
		while (true) {
			string line;
			lock (s_lock) {
				if (s_recv.Count == 0) {
					break;
				}
				line = s_recv.Dequeue();
			}
			// The first word picks the command; unknown commands are dropped.
			string[] words = line.Split(' ');
			int val = 0;
			switch (words[0]) {
			case "RESURRECTION":
				if (words.Length > 1 && int.TryParse(words[1], out val)) {
					// 0 means "no reply yet", so a reply of 0 is stored as -1 (NG): "RESURRECTION
					// 0" gives -1.
					s_resurrection_ret = (val == 0 ? -1 : val);
				}
				break;
			case "LEAVE":
				if (words.Length > 1 && int.TryParse(words[1], out val) && val >= 0 && val < s_player_leave.Length) {
					s_player_leave[val] = true;
				}
				break;
			case "TERM":
				s_term = true;
				break;
			}
		}
		// 終了を頼んだ後で接続が無くなっていれば終わり
		if (s_term_request && (s_client == null || s_abort)) {
			s_term = true;
		}
	}

	//--------------------------------------------------
	public static bool IsAbort()
	{
		Exec();
		return s_abort;
	}

	//--------------------------------------------------
	public static bool IsPlayerLeave(int player_idx)
	{
		return s_player_leave[player_idx];
	}

	//--------------------------------------------------
	//	復活を頼む
	public static void SetResurrection(int world_id, int user_id, int count)
	{
		s_resurrection_ret = 0;
		Send("RESURRECTION " + world_id + " " + user_id + " " + count);
	}

	//--------------------------------------------------
	//	復活の返事（0:まだ 1:OK 2:もう復活済み 3:相手が退出 それ以外:NG）
	public static int RecvResurrection()
	{
		Exec();
		// A lost connection with no reply yet gives -1, so the caller stops waiting.
		if (s_abort && s_resurrection_ret == 0) {
			return -1;
		}
		int ret = s_resurrection_ret;
		// A reply is handed out once; the next call returns 0 until another arrives.
		if (ret != 0) {
			s_resurrection_ret = 0;
		}
		return ret;
	}

	//--------------------------------------------------
	public static void SetFloorClear(int kaisou)
	{
		Send("FLOOR_CLEAR " + kaisou);
	}

	//--------------------------------------------------
	public static void SetFloorExit()
	{
		Send("FLOOR_EXIT");
	}

	//--------------------------------------------------
	public static void GetTreasureBox(int uniq_id, int floor_no, int floor_idx)
	{
		Send("TREASURE " + uniq_id + " " + floor_no + " " + floor_idx);
	}

	//--------------------------------------------------
	//	受信済みのものを捨てる
	public static void AllClear()
	{
		lock (s_lock) {
			s_recv.Clear();
		}
		s_resurrection_ret = 0;
	}

	//--------------------------------------------------
	public static void TermRequest()
	{
		s_term_request = true;
		// Without a connection there is no one to tell, so termination is immediate.
		if (s_client == null) {
			s_term = true;
			return;
		}
		Send("TERM");
	}

	//--------------------------------------------------
	public static bool IsTerm()
	{
		return s_term;
	}

	//--------------------------------------------------
	public static void TermFinish()
	{
		// Taken under the lock before Close, so the reader thread sees s_term and does not set
		// s_abort.
		lock (s_lock) {
			s_term = true;
		}
		if (s_client != null) {
			s_client.Close();
		}
		s_client = null;
		s_writer = null;
		s_thread = null;
		s_abort = false;
		s_term_request = false;
		s_term = false;
		s_resurrection_ret = 0;
		for (int i = 0; i < s_player_leave.Length; i++) {
			s_player_leave[i] = false;
		}
		lock (s_lock) {
			s_recv.Clear();
		}
	}
}
