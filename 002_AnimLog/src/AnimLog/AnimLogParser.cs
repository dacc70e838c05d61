/*
 * Turns a battle report's text script into calls on a shared SentenceContext, one call per
 * recognized line. Parser registers one Sentence_ handler per line code in a dictionary keyed by
 * the code each handler returns, and gives every handler the same context, so all of them feed the
 * one sequence being built. Parse splits the script into lines and each line into space-separated
 * tokens. The first token picks the handler, and the whole token array, with the code still at
 * index 0, goes to that handler's Accept. Handlers read their fields by fixed index, convert
 * numbers with int.Parse and pass them to a matching Push method; Setup runs before the lines and
 * Finish after them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using static Report;

using BattleScript = AnimLog.Script;

namespace AnimLog {
	public class Sentence_STRING : SentenceBase {
		public override string Code() { return "STRING"; }
		public override int NumArgument() { return 1; }
		/// <summary>
		/// Every token after the code is joined into one message, with "&lt;BR&gt;" turned into a
		/// newline and a space after each token, so "STRING Hi&lt;BR&gt;there you" yields
		/// "Hi\nthere you " with a trailing space. Because the line was split with empty entries
		/// removed, runs of spaces in the source collapse to one.
		/// </summary>
		public override void AcceptImp(string[] arguments) {
			string str = string.Empty;
			
			for(int i=1; i<arguments.Length; i++) {
				string temp = arguments[i];
				temp = temp.Replace("<BR>", "\n");
				str = str + temp + " ";
			}
			
			m_Context.PushMessage(str);
		}
	}

	public class Sentence_TURN : SentenceBase {
		public override string Code() { return "TURN"; }
		public override int NumArgument() { return 2; }
		public override void AcceptImp(string[] arguments) {
			// The turn number in arguments[2] is stored before any branch, so the context keeps it
			// even for turn 0, which triggers neither TurnStart nor TurnEnd. Otherwise
			// arguments[1] selects the call: 0 starts a turn, 1 ends it, and any other value does
			// nothing. For example, "TURN 1 3" stores turn 3 and calls TurnEnd. int.Parse throws
			// FormatException on a non-numeric token.
			m_Context.m_CurrentTurn = int.Parse(arguments[2]);
			if (m_Context.m_CurrentTurn == 0) {
			} else if (int.Parse(arguments[1]) == 0) {
				m_Context.TurnStart();
			} else if (int.Parse(arguments[1]) == 1) {
				m_Context.TurnEnd();
			}
		}
	}

	public class Sentence_M_SMN : SentenceBase {
		public override string Code() { return "M-SMN"; }
		public override int NumArgument() { return 4; }
		public override void AcceptImp(string[] arguments) {
			// The character is read as ID, side and position from the three tokens after the code;
			// most handlers below build their Character the same way.
			Character chara = new Character();
			chara.ID = arguments[1];
			chara.Side = arguments[2];
			chara.Position = arguments[3];
			m_Context.PushMSmn(chara);
		}
	}

	public class Sentence_C_SMN : SentenceBase {
		public override string Code() { return "C-SMN"; }
		public override int NumArgument() { return 2; }
		public override void AcceptImp(string[] arguments) {
			// This line carries only ID and side, so Position is left unset on the Character.
			Character chara = new Character();
			chara.ID = arguments[1];
			chara.Side = arguments[2];
			m_Context.PushCSmn(chara);
		}
	}

	public class Sentence_C_SKL : SentenceBase {
		public override string Code() { return "C-SKL"; }
		public override int NumArgument() { return 3; }
		public override void AcceptImp(string[] arguments) {
			Character chara = new Character();
			chara.ID = arguments[1];
			chara.Side = arguments[2];
			// No position token is read for this line; a fixed position string is assigned
			// instead, and the skill number then comes from arguments[3] rather than arguments[4].
			chara.Position = "999";
			int skill = int.Parse(arguments[3]);
			m_Context.PushCSkl(chara, skill);
		}
	}

	public class Sentence_M_SKL : SentenceBase {
		public override string Code() { return "M-SKL"; }
		public override int NumArgument() { return 4; }
		public override void AcceptImp(string[] arguments) {
			Character chara = new Character();
			chara.ID = arguments[1];
			chara.Side = arguments[2];
			chara.Position = arguments[3];
			int skill = int.Parse(arguments[4]);
			// This handler always passes -1 as the third argument to PushMSkl.
			m_Context.PushMSkl(chara, skill, -1);
		}
	}

	public class Sentence_M_DMG : SentenceBase {
		public override string Code() { return "M-DMG"; }
		public override int NumArgument() { return 7; }
		public override void AcceptImp(string[] arguments) {
			Character chara = new Character();
			chara.ID = arguments[1];
			chara.Side = arguments[2];
			chara.Position = arguments[3];
			// The ratio token is a percentage turned into a fraction: 150 becomes 1.5f and 75
			// becomes 0.75f. The cast to float before dividing keeps the fraction from being
			// truncated by integer division.
			float ratio = (float)int.Parse(arguments[6]) / 100.0f; 
			// Arguments are passed in token order: arguments[4] and [5] as integers, then the
			// ratio, then arguments[7].
			m_Context.PushDamage(chara, int.Parse(arguments[4]), int.Parse(arguments[5]), ratio, int.Parse(arguments[7]));
		}
	}

	public class Sentence_M_RDMG : SentenceBase {
		public override string Code() { return "M-RDMG"; }
		public override int NumArgument() { return 5; }
		public override void AcceptImp(string[] arguments) {
			Character chara = new Character();
			chara.ID = arguments[1];
			chara.Side = arguments[2];
			chara.Position = arguments[3];
			
			// The two numbers after the character fields go to PushRDamage in line order.
			m_Context.PushRDamage(chara, int.Parse(arguments[4]), int.Parse(arguments[5]));
		}
	}

	public class Sentence_M_HEL : SentenceBase {
		public override string Code() { return "M-HEL"; }
		public override int NumArgument() { return 4; }
		public override void AcceptImp(string[] arguments) {
			Character chara = new Character();
			chara.ID = arguments[1];
			chara.Side = arguments[2];
			chara.Position = arguments[3];
			
			m_Context.PushMHel(chara, int.Parse(arguments[4]));
		}
	}

	public class Sentence_M_BUFF : SentenceBase {
		public override string Code() { return "M-BUFF"; }
		public override int NumArgument() { return 6; }
		public override void AcceptImp(string[] arguments) {
			Character chara = new Character();
			chara.ID = arguments[1];
			chara.Side = arguments[2];
			chara.Position = arguments[3];
			BufferData buff = new BufferData();
			// The numeric tokens are cast straight to the enum types. A C# enum cast accepts any
			// int, so a value with no named member passes through unchanged.
			buff.m_Kind = (BTL_BUF_ACT_KIND)(int.Parse(arguments[4]));
			buff.m_Type = (BTL_BUF_TYPE)(int.Parse(arguments[5]));
			buff.m_Val = int.Parse(arguments[6]);

			m_Context.PushBuff(chara, buff);
		}
	}

	public class Sentence_M_WSKL_BK : SentenceBase {
		public override string Code() { return "M-WSKL_BK"; }
		public override int NumArgument() { return 3; }
		public override void AcceptImp(string[] arguments) {
			Character chara = new Character();
			chara.ID = arguments[1];
			chara.Side = arguments[2];
			chara.Position = arguments[3];
			
			m_Context.PushWSklBk(chara);
		}
	}

	public class Sentence_M_MISS : SentenceBase {
		public override string Code() { return "M-MISS"; }
		public override int NumArgument() { return 3; }
		public override void AcceptImp(string[] arguments) {
			Character chara = new Character();
			chara.ID = arguments[1];
			chara.Side = arguments[2];
			chara.Position = arguments[3];
			
			m_Context.PushMMiss(chara);
		}
	}

	public class Sentence_M_KILL : SentenceBase {
		public override string Code() { return "M-KILL"; }
		public override int NumArgument() { return 3; }
		public override void AcceptImp(string[] arguments) {
			Character chara = new Character();
			chara.ID = arguments[1];
			chara.Side = arguments[2];
			chara.Position = arguments[3];
			
			// An M-KILL line is reported to the context through PushDie.
			m_Context.PushDie(chara);
		}
	}

	public class Sentence_M_WAIT : SentenceBase {
		public override string Code() { return "M-WAIT"; }
		public override int NumArgument() { return 3; }
		public override void AcceptImp(string[] arguments) {
			Character chara = new Character();
			chara.ID = arguments[1];
			chara.Side = arguments[2];
			chara.Position = arguments[3];
			
			m_Context.PushMWait(chara);
		}
	}

	public class Sentence_M_FAIL : SentenceBase {
		public override string Code() { return "M-FAIL"; }
		public override int NumArgument() { return 3; }
		public override void AcceptImp(string[] arguments) {
			Character chara = new Character();
			chara.ID = arguments[1];
			chara.Side = arguments[2];
			chara.Position = arguments[3];
			
			m_Context.PushMFail(chara);
		}
	}

	public class Sentence_M_STN : SentenceBase {
		public override string Code() { return "M-STN"; }
		public override int NumArgument() { return 3; }
		public override void AcceptImp(string[] arguments) {
			Character chara = new Character();
			chara.ID = arguments[1];
			chara.Side = arguments[2];
			chara.Position = arguments[3];
			
			m_Context.PushMStn(chara);
		}
	}

	public class Sentence_BTL_END : SentenceBase {
		public override string Code() { return "BTL_END"; }
		public override int NumArgument() { return 1; }
		public override void AcceptImp(string[] arguments) {
			// The single numeric token after the code is passed on as the battle-end value.
			m_Context.PushBattleEnd(int.Parse(arguments[1]));
		}
	}

    public class Sentence_STRING_SMN : SentenceBase {
        public override string Code() { return "STRING_SMN"; }
        public override int NumArgument() { return 4; }
        public override void AcceptImp(string[] arguments) {
            Character chara = new Character();
            chara.ID = arguments[1];
            chara.Side = arguments[2];
            chara.Position = arguments[3];

            string str = string.Empty;

            // The message text starts at index 4, after the code and the ID, side and position
            // tokens. It is joined by the same rule as STRING lines.
            for (int i = 4; i < arguments.Length; i++) {
                string temp = arguments[i];
                temp = temp.Replace("<BR>", "\n");
                str = str + temp + " ";
            }

            m_Context.PushStringSmn(str);
        }
    }

    public class Sentence_M_REC : SentenceBase {
        public override string Code() { return "M-REC"; }
        public override int NumArgument() { return 4; }
        public override void AcceptImp(string[] arguments) {
            Character chara = new Character();
            chara.ID = arguments[1];
            chara.Side = arguments[2];
            chara.Position = arguments[3];

            // M-REC goes to PushMRecover, while the otherwise identical M-REC-OF below goes to
            // PushORecover.
            m_Context.PushMRecover(chara, int.Parse(arguments[4]));
        }
    }

    public class Sentence_M_REC_OF : SentenceBase {
        public override string Code() { return "M-REC-OF"; }
        public override int NumArgument() { return 4; }
        public override void AcceptImp(string[] arguments) {
            Character chara = new Character();
            chara.ID = arguments[1];
            chara.Side = arguments[2];
            chara.Position = arguments[3];

            m_Context.PushORecover(chara, int.Parse(arguments[4]));
        }
    }

    public class Sentence_MAP_WEAPON : SentenceBase {
        public override string Code() { return "MAP_WEAPON"; }
        public override int NumArgument() { return 2; }
        public string WeaponType(int type) {
            return MLTable.GetString(3464);
        }
        public override void AcceptImp(string[] arguments) {
            int weapon_type = int.Parse(arguments[1]);
            int weapon_id = int.Parse(arguments[2]);

            // Both tokens are numbers: the type comes from arguments[1] and the id from
            // arguments[2].
            m_Context.PushMapWeapon(weapon_type, weapon_id);
        }
    }

    public class Sentence_M_SKL_AF : SentenceBase {
        public override string Code() { return "M-SKL-AF"; }
        public override int NumArgument() { return 3; }
        public override void AcceptImp(string[] arguments) {
            Character chara = new Character();
            chara.ID = arguments[1];
            chara.Side = arguments[2];
            chara.Position = arguments[3];

            m_Context.PushSkillAF(chara);
        }
    }

    public class Sentence_M_SKL_PR : SentenceBase {
        public override string Code() { return "M-SKL-PR"; }
        public override int NumArgument() { return 3; }
        public override void AcceptImp(string[] arguments) {
            Character chara = new Character();
            chara.ID = arguments[1];
            chara.Side = arguments[2];
            chara.Position = arguments[3];

            m_Context.PushSkillPR(chara);
        }
    }

    public class Sentence_M_SKL_IV : SentenceBase {
        public override string Code() { return "M-SKL-IV"; }
        public override int NumArgument() { return 3; }
        public override void AcceptImp(string[] arguments) {
            Character chara = new Character();
            chara.ID = arguments[1];
            chara.Side = arguments[2];
            chara.Position = arguments[3];

            m_Context.PushSkillIV(chara);
        }
    }

    public class Sentence_M_SKL_BUFF : SentenceBase {
        public override string Code() { return "M-SKL-BUFF"; }
        public override int NumArgument() { return 6; }
        public override void AcceptImp(string[] arguments) {
            Character chara = new Character();
            chara.ID = arguments[1];
            chara.Side = arguments[2];
            chara.Position = arguments[3];
            SklBufferData buff = new SklBufferData();
            // This is parsed like M-BUFF, but into SklBufferData with the skill-buff enum types.
            buff.m_Kind = (BTL_SKL_BUF_ACT_KIND)(int.Parse(arguments[4]));
            buff.m_Type = (Report.BTL_SKL_BUF_TYPE)(int.Parse(arguments[5]));
            buff.m_Val = int.Parse(arguments[6]);

            m_Context.PushSkillBuff(chara, buff);
        }
    }

    public class Sentence_DMG_TYPE : SentenceBase {
        public override string Code() { return "DMG-TYPE"; }
        public override int NumArgument() { return 1; }
        public override void AcceptImp(string[] arguments) {
            m_Context.PushDMGType(int.Parse(arguments[1]));
        }
    }

    public class Sentence_MISS : SentenceBase {
        public override string Code() { return "MISS"; }
        public override int NumArgument() { return 3; }
        public override void AcceptImp(string[] arguments) {
            Character chara = new Character();
            chara.ID = arguments[1];
            chara.Side = arguments[2];
            chara.Position = arguments[3];

            m_Context.PushMiss(chara);
        }
    }
    
    public class Sentence_TRAP_INST : SentenceBase {
        public override string Code() { return "TRAP-INST"; }
        public override int NumArgument() { return 3; }
        public override void AcceptImp(string[] arguments) {
            // The three numeric tokens go to PushTrapSet in line order. TRAP-DIST and TRAP-EXEC
            // below each pass a single number.
            m_Context.PushTrapSet(int.Parse(arguments[1]), int.Parse(arguments[2]), int.Parse(arguments[3]));
        }
    }

    public class Sentence_TRAP_DIST : SentenceBase {
        public override string Code() { return "TRAP-DIST"; }
        public override int NumArgument() { return 1; }
        public override void AcceptImp(string[] arguments) {
            m_Context.PushTrapDelete(int.Parse(arguments[1]));
        }
    }

    public class Sentence_TRAP_EXEC : SentenceBase {
        public override string Code() { return "TRAP-EXEC"; }
        public override int NumArgument() { return 1; }
        public override void AcceptImp(string[] arguments) {
            m_Context.PushTrapExec(int.Parse(arguments[1]));
        }
    }

    public class Sentence_DECOY : SentenceBase {
        public override string Code() { return "DECOY"; }
        public override int NumArgument() { return 3; }
        public override void AcceptImp(string[] arguments) {
            Character chara = new Character();
            chara.ID = arguments[1];
            chara.Side = arguments[2];
            chara.Position = arguments[3];
            m_Context.PushDecoySrc(chara);
        }
    }

    public class Sentence_DECOY_SET : SentenceBase {
        public override string Code() { return "DECOY-SET"; }
        public override int NumArgument() { return 4; }
        public override void AcceptImp(string[] arguments) {
            Character chara = new Character();
            chara.ID = arguments[1];
            chara.Side = arguments[2];
            chara.Position = arguments[3];

            int eff_id = int.Parse(arguments[4]);
            // The effect id is the fourth token after the code, following the character fields.
            m_Context.PushDecoySet(chara, eff_id);
        }
    }

    public class Sentence_DECOY_DEL : SentenceBase {
        public override string Code() { return "DECOY-DEL"; }
        public override int NumArgument() { return 3; }
        public override void AcceptImp(string[] arguments) {
            Character chara = new Character();
            chara.ID = arguments[1];
            chara.Side = arguments[2];
            chara.Position = arguments[3];
            m_Context.PushDecoyDel(chara);
        }
    }


    public class Sentence_ALTER_EGO : SentenceBase {
        public override string Code() { return "ALTER-EGO"; }
        public override int NumArgument() { return 3; }
        public override void AcceptImp(string[] arguments) {
            Character chara = new Character();
            chara.ID = arguments[1];
            chara.Side = arguments[2];
            chara.Position = arguments[3];
            m_Context.PushAlterSrc(chara);
        }
    }

    public class Sentence_ALTER_EGO_SET : SentenceBase {
        public override string Code() { return "ALTER-EGO-SET"; }
        public override int NumArgument() { return 3; }
        public override void AcceptImp(string[] arguments) {
            Character chara = new Character();
            chara.ID = arguments[1];
            chara.Side = arguments[2];
            chara.Position = arguments[3];
            m_Context.PushAlterSet(chara);
        }
    }
    public class Sentence_ALTER_EGO_DEL : SentenceBase {
        public override string Code() { return "ALTER-EGO-DEL"; }
        public override int NumArgument() { return 3; }
        public override void AcceptImp(string[] arguments) {
            Character chara = new Character();
            chara.ID = arguments[1];
            chara.Side = arguments[2];
            chara.Position = arguments[3];
            m_Context.PushAlterDel(chara);
        }
    }

    public class Parser {
        public Parser() {
            // Registration order does not matter for lookup. Registering a second handler with the
            // same code would replace the first, because AddSentence assigns through the
            // dictionary indexer.
            AddSentence(new Sentence_STRING());
            AddSentence(new Sentence_TURN());
            AddSentence(new Sentence_M_SMN());
            AddSentence(new Sentence_C_SMN());
            AddSentence(new Sentence_C_SKL());
            AddSentence(new Sentence_M_SKL());
            AddSentence(new Sentence_M_DMG());
            AddSentence(new Sentence_M_RDMG());
            AddSentence(new Sentence_M_HEL());
            AddSentence(new Sentence_M_BUFF());
            AddSentence(new Sentence_M_WSKL_BK());
            AddSentence(new Sentence_M_MISS());
            AddSentence(new Sentence_M_KILL());
            AddSentence(new Sentence_M_WAIT());
            AddSentence(new Sentence_BTL_END());
            AddSentence(new Sentence_M_FAIL());
            AddSentence(new Sentence_M_STN());
            AddSentence(new Sentence_STRING_SMN());
            AddSentence(new Sentence_M_REC());
            AddSentence(new Sentence_M_REC_OF());
            AddSentence(new Sentence_MAP_WEAPON());
            AddSentence(new Sentence_M_SKL_AF());
            AddSentence(new Sentence_M_SKL_PR());
            AddSentence(new Sentence_M_SKL_IV());
            AddSentence(new Sentence_M_SKL_BUFF());
            AddSentence(new Sentence_DMG_TYPE());
            AddSentence(new Sentence_MISS());
            AddSentence(new Sentence_TRAP_INST());
            AddSentence(new Sentence_TRAP_DIST());
            AddSentence(new Sentence_TRAP_EXEC());
            AddSentence(new Sentence_DECOY());
            AddSentence(new Sentence_DECOY_SET());
            AddSentence(new Sentence_DECOY_DEL());
            AddSentence(new Sentence_ALTER_EGO());
            AddSentence(new Sentence_ALTER_EGO_SET());
            AddSentence(new Sentence_ALTER_EGO_DEL());
        }

		/// <summary>
		/// Maps each line code to its handler. Values are stored as object and cast back to
		/// SentenceBase on lookup.
		/// </summary>
		Dictionary<string, object> m_SentenceDict = new Dictionary<string, object>();
		/// <summary>
		/// One context shared by every registered handler and by Parse, so all lines of one script
		/// write into the same state.
		/// </summary>
		SentenceContext m_Context = new SentenceContext();

		void AddSentence(SentenceBase sentence) {
			// Handlers push into m_Context, so it is wired here at registration, before any line
			// reaches them.
			sentence.m_Context = m_Context;
			m_SentenceDict[sentence.Code()] = sentence;
		}

		bool ParseLine(string line, int index) {
			string[] separator = { " " };
			// Splitting on single spaces with empty entries removed collapses repeated spaces and
			// drops leading or trailing ones. A blank line yields no tokens and counts as success.
			string[] arguments = line.Split(separator, System.StringSplitOptions.RemoveEmptyEntries);
			if (arguments.Length <= 0) {
				return true;
			}
			string key = arguments[0];
			// A line whose first token is not a registered code is ignored rather than treated as
			// an error, and parsing continues with the next line.
			if (m_SentenceDict.ContainsKey(key)) {
				SentenceBase sentence = m_SentenceDict[key] as SentenceBase;
				sentence.Accept(arguments);
			}
			return true;
		}

		public bool Parse(SIM_ReportBattleDetail detail, BattleScript.Scene scene) {
			// Returns false when detail or scene is null, before any static or context state is
			// touched.
			if (detail == null) {
				return false;
			}
			if (scene == null) {
				return false;
			}
            // These fields are static on Character, so the attacking and defending command names
            // set here are shared by every Character and stay until the next Parse.
            Character.m_CmdAttack = detail.comm_a.name;
            Character.m_CmdDefense = detail.comm_d.name;
			string strScript = detail.battle_script;
			// Setup runs before any line so that the handlers push into a context bound to this
			// scene and to the player's side.
			m_Context.Setup(ReportContextScript.GetPlayerSide(), scene);
			// An empty script skips the start markers and all lines but still reaches Finish and
			// returns true.
			if (strScript.Length > 0) {
				m_Context.PushBattleStart();
				m_Context.PushStartup();
				string[] separator = { "\n" };
				// A script made only of newline characters, such as "\n\n", splits into no lines.
				// Parse then returns false after the start markers were already pushed, without
				// calling Finish.
				string[] lines = strScript.Split(separator, System.StringSplitOptions.RemoveEmptyEntries);
				if (lines.Length <= 0) {
					return false;
				}
				for(int i=0; i<lines.Length; i++) {
					// A false result stops parsing at that line and skips Finish.
					if (ParseLine(lines[i], i) == false) {
						return false;
					}
				}
			}
			// Finish receives the detail only after every line has been pushed.
			m_Context.Finish(detail);
			return true;
		}

	}
}
