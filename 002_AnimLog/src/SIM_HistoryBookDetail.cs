// 歴史書詳細情報.
public class SIM_HistoryBookDetail {
    public int next_world_id;   // 存在する次のワールドID（無い時は-1）
    public int next_season_id;  // 存在する次のシーズンID（無い時は-1）
    public int prev_world_id;   // 存在する前のワールドID（無い時は-1）
    public int prev_season_id;  // 存在する前のシーズンID（無い時は-1）
    /// <summary>
    /// Filled from the reply's history_book object; SimHistoryBookDetailResponse builds a new
    /// HistoryBook each time it parses.
    /// </summary>
    public HistoryBook history_book;

    public SIM_HistoryBookDetail() {}
    /// <summary>
    /// The nested Result, Alliance and Job types are one-to-one copies of the JSON objects of the
    /// same names, one field per key.
    /// </summary>
    public class HistoryBook {
        public string name;
        public string world;
        public string season;
        public int world_id;
        public int season_id;
        public Result personal;
        public Result attack;
        public Result defense;
        public Alliance alliance;
        public int base_num;
        public int population;
        public string text;
        /// <summary>
        /// Stays null when the reply's jobs value is not a list; otherwise its length equals the
        /// list's, so an empty list gives an empty array.
        /// </summary>
        public Job[] jobs;
        public HistoryBook() {}
        public class Result {
            public int rank;
            public long score;
            public Result() {}
        }
        public class Alliance {
            public string name;
            public int alliance_role;
            public int rank;
            public long score;
            public Alliance() {}
        }
        public class Job {
            public int level;
            public int job_id;
            public Job() {}
        }
    }
}
