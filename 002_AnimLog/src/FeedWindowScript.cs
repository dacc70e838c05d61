using UnityEngine;

/// <summary>
/// The feed window the town opens when its reply carries feed entries (SIM/City/Prefabs/FeedWindow,
/// under a PoleGenericWindowScript that records the button tapped): it shows each entry's text, one a
/// line. OK, the close button or the back key dismisses the entries shown (SendFeed.do "del"), so the
/// town does not bring them again, and closes the window, which the town waits for.
/// </summary>
public class FeedWindowScript : MonoBehaviour
{
	private PoleGenericWindowScript	m_Pole;
	private long[]					m_FeedIds = new long[0];
	private bool					m_Sent;

	void Start()
	{
		m_Pole = GetComponent<PoleGenericWindowScript>();

		// The town opens this window with the feed of the reply it has just taken.
		City city = FindObjectOfType(typeof(City)) as City;
		SIM_Feed[] feed = (city != null && city.TownData != null) ? city.TownData.feed : null;
		if (feed == null)
		{
			feed = new SIM_Feed[0];
		}

		m_FeedIds = new long[feed.Length];
		string[] lines = new string[feed.Length];
		for (int i = 0; i < feed.Length; i++)
		{
			m_FeedIds[i] = feed[i].uniq_id;
			lines[i] = HTMLUtility.ProcessNewLine(feed[i].detail);
		}

		GenericWindow window = GetComponentInChildren<GenericWindow>();
		if (window != null)
		{
			window.SetText(string.Join("\n", lines));
		}
	}

	void Update()
	{
		if (m_Sent || m_Pole == null || m_Pole.Status == PoleGenericWindowScript.STATUS.NONE)
		{
			return;
		}
		m_Sent = true;

		ServerWebAccessMain.Wakeup();
		ServerWebRequest req = SimSendFeed.callDelegate(true, this.SendFeed_dlgt, null, m_FeedIds);
		ServerWebAccessMain.Request(req);
	}

	private CIResponse SendFeed_dlgt(ServerWebRequest req)
	{
		SimSendFeed.Response resp = new SimSendFeed.Response();
		resp.Parse(req.stReturn);
		// A refusal is shown by the error dialog; the window closes either way.
		Destroy(gameObject);
		return resp;
	}
}
