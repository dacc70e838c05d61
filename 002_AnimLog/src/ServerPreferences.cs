/*
 * Keeps a table of connection settings with one Settings entry per server type. Init builds an
 * array sized by Type.MAX, and every member below MAX gets its own entry. Each entry pairs an
 * https prefix with a host string, optionally with a port. All entries have an empty proxy and
 * encoding off. The info and payment domains are the default pair everywhere except SITETEST,
 * which uses the test pair. Callers fetch an entry by type, and OverwriteSetting can change its
 * prefix and host fields later.
 */
using UnityEngine;
using System;

public class ServerPreferences {
	/// <summary>
	/// Members are used as array indexes, so MAX must stay last and new types need an entry in
	/// Init, or GetSettings returns null for them.
	/// </summary>
	public enum Type {
		NONE = 0,
		LOCALTEST,
		LORMENIA,
		LORMENIA2,
		RELEASE,
		STAGING,
		CHECK,			//iOS審査用
		SEKIYA,
		TSUNEMATSU,
		TGS,
		SITETEST,		//サイトテスト用サーバ
		PAYTEST,		//課金テスト用サーバ
		CUSTOM,
		
		MAX
	}

	/// <summary>
	/// Indexed by (int)Type; an index of MAX or beyond throws IndexOutOfRangeException in
	/// GetSettings and OverwriteSetting.
	/// </summary>
	protected Settings[] m_settings;
	
	protected readonly string m_opDomain = "https://info.game-server.example/";
	protected readonly string m_opTestDomain = "https://infocheck.game-server.example/";
	protected readonly string m_mpDomain = "https://p.game-server.example/";
	protected readonly string m_mpTestDomain = "https://ptest.game-server.example/";

	public ServerPreferences()
	{
		Init ();
	}
	
	public void Init()
	{
		// Rebuilds every entry, so calling Init again discards any changes made through
		// OverwriteSetting.
		m_settings = new Settings[(int)Type.MAX];

		// Arguments are, in order: prefix, auth prefix, auth host, proxy, info domain, payment
		// domain and the encoding flag.
		m_settings[(int)Type.NONE]	= new Settings("https://" , 			//prefix
		                                               "https://" ,		//auth_prefix
		                                               "sim-01.dev.example", //auth
		                                               string.Empty, 
		                                               m_opDomain,
		                                               m_mpDomain,
		                                               false);
		
		m_settings[(int)Type.LOCALTEST]	= new Settings("https://" , "https://" , "localhost:443", string.Empty, m_opDomain, m_mpDomain, false);
		m_settings[(int)Type.LORMENIA]	= new Settings("https://" , "https://" , "sim-01.dev.example", string.Empty, m_opDomain, m_mpDomain, false);
		m_settings[(int)Type.LORMENIA2]	= new Settings("https://" , "https://" , "sim-02.dev.example", string.Empty, m_opDomain, m_mpDomain, false);
		
		m_settings[(int)Type.RELEASE]	= new Settings("https://" , "https://" , "common.game-server.example", string.Empty, m_opDomain, m_mpDomain, false);
		m_settings[(int)Type.STAGING]	= new Settings("https://" , "https://" , "stg-01.game-server.example", string.Empty, m_opDomain, m_mpDomain, false);
		m_settings[(int)Type.CHECK]	= new Settings("https://" , "https://" , "stg-02.game-server.example", string.Empty, m_opDomain, m_mpDomain, false);
		m_settings[(int)Type.SEKIYA]		= new Settings("https://" , "https://" , "10.25.25.34:443", string.Empty, m_opDomain, m_mpDomain, false);
		m_settings[(int)Type.TSUNEMATSU]	= new Settings("https://" , "https://" , "10.25.26.154:443", string.Empty, m_opDomain, m_mpDomain, false);
		m_settings[(int)Type.TGS]= new Settings("https://" , "https://" , "203.0.113.10", string.Empty, m_opDomain, m_mpDomain, false);
		// The only entry that points at the test info and payment domains.
		m_settings[(int)Type.SITETEST]	= new Settings("https://" , "https://" , "stg-01.game-server.example", string.Empty, m_opTestDomain, m_mpTestDomain, false);
		
		m_settings[(int)Type.PAYTEST]	= new Settings("https://" , "https://" , "stg-03.game-server.example", string.Empty, m_opDomain, m_mpDomain, false);
		m_settings[(int)Type.CUSTOM]		= new Settings("https://" , "https://" , "sim-01.dev.example", string.Empty, m_opDomain, m_mpDomain, false);
	}
	
	/// <summary>
	/// Returns the shared Settings object rather than a copy, so a caller that edits its fields
	/// changes the table for everyone.
	/// </summary>
	public Settings GetSettings(Type type)
	{
		return m_settings[(int)type];
	}

	/// <summary>
	/// Edits the stored entry in place; holders of that Settings reference see the new prefix and
	/// host, while proxy, domains and encoding keep their values.
	/// </summary>
	public void OverwriteSetting(Type type, string prefix, string authPrefix, string auth)
	{
		Settings s = m_settings [(int)type];
		s.m_prefix = prefix;
		s.m_authPrefix = authPrefix;
		s.m_auth = auth;
	}

	public class Settings {
		public string m_prefix 		= string.Empty;
		public string m_authPrefix 	= string.Empty;
		public string m_auth 		= string.Empty;
		public string m_proxy 		= string.Empty;
		public string m_opDomain 	= string.Empty;
		public string m_mpDomain 	= string.Empty;
		public bool m_encoding 		= false;

		public Settings( string prefix, string authPrefix, string auth, string proxy, string op_domain, string mp_domain, bool enc )
		{
			this.m_prefix = prefix;
			this.m_authPrefix = authPrefix; 
			this.m_auth = auth;
			this.m_proxy = proxy;
			this.m_opDomain = op_domain;
			this.m_mpDomain = mp_domain;
			this.m_encoding = enc;
		}
	}

}
