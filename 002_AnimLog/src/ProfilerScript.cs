using System.Collections.Generic;
using System.Diagnostics;

/// <summary>
/// Simple profilers by number: Print logs the time since the previous Print of the same profiler.
/// </summary>
public class ProfilerScript
{
	private	static	Dictionary<int, ProfilerScript>	s_instances = new Dictionary<int, ProfilerScript>();

	private	int			m_id;
	private	Stopwatch	m_watch = Stopwatch.StartNew();

	//--------------------------------------------------
	public static ProfilerScript GetInstance(int id)
	{
		ProfilerScript inst;
		if (!s_instances.TryGetValue(id, out inst)) {
			inst = new ProfilerScript();
			inst.m_id = id;
			s_instances.Add(id, inst);
		}
		return inst;
	}

	//--------------------------------------------------
	public void Print()
	{
		UnityEngine.Debug.Log("Profiler[" + m_id + "] " + m_watch.Elapsed.TotalMilliseconds.ToString("F1") + "ms");
		m_watch.Reset();
		m_watch.Start();
	}
}
