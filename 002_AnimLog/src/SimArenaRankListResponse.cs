/*
 * Wraps the three arena list types as responses. Each Parse creates a new list object and lets
 * that object read the whole JSON.
 */
using System.Collections.Generic;


public class SimArenaRankListResponse : CIResponse
{
    public SIM_ArenaRankList data;

    /// <summary>
    /// Parse
    /// </summary>
    public void Parse(Dictionary<string, object> _json)
    {
        data = new SIM_ArenaRankList();

        // The list's own Parse reads all the keys, so this wrapper adds no fields of its own.
        data.Parse(_json);
    }
}

public class SimArenaEventListResponse : CIResponse
{
    public SIM_ArenaEventList data;

    /// <summary>
    /// Parse
    /// </summary>
    public void Parse(Dictionary<string, object> _json)
    {
        data = new SIM_ArenaEventList();

        data.Parse(_json);
    }
}

public class SimArenaFreeListResponse : CIResponse
{
    public SIM_ArenaFreeList data;

    /// <summary>
    /// Parse
    /// </summary>
    public void Parse(Dictionary<string, object> _json)
    {
        data = new SIM_ArenaFreeList();

        data.Parse(_json);
    }
}
