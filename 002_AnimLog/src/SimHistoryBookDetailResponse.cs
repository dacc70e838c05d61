/*
 * Maps an already parsed JSON dictionary onto SIM_HistoryBookDetail. The public Parse fills the
 * four neighbour ids, falling back to -1 for absent keys, then hands history_book to the private
 * overloads, which are picked by their out parameter's type: the book, then Result for personal,
 * attack and defense, Alliance, and each Job. No res_code is checked and no exception is caught
 * here, so a missing required key propagates to the caller.
 */
using System.Collections.Generic;

// 歴史書詳細情報Response
public class SimHistoryBookDetailResponse : CIResponse
{
    public SIM_HistoryBookDetail data;

    public SimHistoryBookDetailResponse()
    {
        res_code = (int)0;
        error = string.Empty;
    }
    /// <summary>
    /// Shared by personal, attack and defense; a null dict throws at the first indexer.
    /// </summary>
    private void Parse(Dictionary<string, object> dict, out SIM_HistoryBookDetail.HistoryBook.Result ret)
    {
        ret = new SIM_HistoryBookDetail.HistoryBook.Result();
        ret.rank = System.Convert.ToInt32(dict["rank"]);
        ret.score = System.Convert.ToInt64(dict["score"]);
    }
    private void Parse(Dictionary<string, object> dict, out SIM_HistoryBookDetail.HistoryBook.Alliance alliance)
    {
        alliance = new SIM_HistoryBookDetail.HistoryBook.Alliance();
        alliance.name = System.Convert.ToString(dict["name"]);
        alliance.alliance_role = System.Convert.ToInt32(dict["alliance_role"]);
        alliance.rank = System.Convert.ToInt32(dict["rank"]);
        alliance.score = System.Convert.ToInt64(dict["score"]);
    }
    private void Parse(Dictionary<string, object> dict, out SIM_HistoryBookDetail.HistoryBook.Job job)
    {
        job = new SIM_HistoryBookDetail.HistoryBook.Job();
        job.job_id = System.Convert.ToInt32(dict["job_id"]);
        job.level = System.Convert.ToInt32(dict["level"]);
    }
    private void Parse(Dictionary<string, object> dict, out SIM_HistoryBookDetail.HistoryBook book)
    {
        book = new SIM_HistoryBookDetail.HistoryBook();
        book.name = System.Convert.ToString(dict["name"]);
        book.world = System.Convert.ToString(dict["world"]);
        book.season = System.Convert.ToString(dict["season"]);
        // Absent ids fall back to 0 here, unlike the neighbour ids, which fall back to -1.
        book.world_id = dict.ContainsKey("world_id") ? System.Convert.ToInt32(dict["world_id"]) : 0;
        book.season_id = dict.ContainsKey("season_id") ? System.Convert.ToInt32(dict["season_id"]) : 0;
        // A missing or non-object value reaches the overload as null and makes it throw.
        Parse(dict["personal"] as Dictionary<string, object>, out book.personal);
        Parse(dict["attack"] as Dictionary<string, object>, out book.attack);
        Parse(dict["defense"] as Dictionary<string, object>, out book.defense);
        Parse(dict["alliance"] as Dictionary<string, object>, out book.alliance);
        // base_num, population and text are required; each missing key throws
        // KeyNotFoundException.
        book.base_num = System.Convert.ToInt32(dict["base_num"]);
        book.population = System.Convert.ToInt32(dict["population"]);
        book.text = System.Convert.ToString(dict["text"]);
        var jobs = dict["jobs"] as List<object>;
        // A missing jobs key throws at the indexer above; a season without jobs gives an empty
        // list, which the history shows as no job (only a null value leaves book.jobs null).
        if (jobs != null)
        {
            book.jobs = new SIM_HistoryBookDetail.HistoryBook.Job[jobs.Count];
            for (int i = 0; i < jobs.Count; ++i)
            {
                Parse(jobs[i] as Dictionary<string, object>, out book.jobs[i]);
            }
        }
    }

    public void Parse(Dictionary<string, object> dict)
    {
        // Each call replaces data with a fresh object instead of updating the previous one.
        data = new SIM_HistoryBookDetail();
        // For example, a reply with no next_world_id key gives -1, the value SIM_HistoryBookDetail
        // documents as no next world.
        data.next_world_id = dict.ContainsKey("next_world_id") ? System.Convert.ToInt32(dict["next_world_id"]) : -1;
        data.next_season_id = dict.ContainsKey("next_season_id") ? System.Convert.ToInt32(dict["next_season_id"]) : -1;
        data.prev_world_id = dict.ContainsKey("prev_world_id") ? System.Convert.ToInt32(dict["prev_world_id"]) : -1;
        data.prev_season_id = dict.ContainsKey("prev_season_id") ? System.Convert.ToInt32(dict["prev_season_id"]) : -1;
        Parse(dict["history_book"] as Dictionary<string, object>, out data.history_book);
    }
}
