/// <summary>
/// Holds one Songlist row, which getData fills through the write-only indexer. Keys are matched
/// exactly, case included, so the header must spell "Lockstate" and "posX1" that way, and unknown
/// keys fall through the switch unused. id, songtime, maxscore, Lockstate and locklevel go through
/// int.Parse, and speed1 to speed3 go through float.Parse with the invariant culture. songname and
/// the block, time, posX and keep groups 1 to 3 are stored as unparsed strings. A malformed number
/// throws and stops getData for the whole table.
/// </summary>
public class SonglistDataAuto : IReader
{
		public int id;
		public string songname;
		public int songtime;
		public int maxscore;
		public int Lockstate;
		public int locklevel;
		public string block1;
		public string time1;
		public string posX1;
		public string keep1;
		public string block2;
		public string time2;
		public string posX2;
		public string keep2;
		public string block3;
		public string time3;
		public string posX3;
		public string keep3;
		public float speed1;
		public float speed2;
		public float speed3;
		public string this [string name]
		{
			set
			{
				switch(name)
				{
						case "id": this.id = int.Parse(value); break;
						case "songname": this.songname = value; break;
						case "songtime": this.songtime = int.Parse(value); break;
						case "maxscore": this.maxscore = int.Parse(value); break;
						case "Lockstate": this.Lockstate = int.Parse(value); break;
						case "locklevel": this.locklevel = int.Parse(value); break;
						case "block1": this.block1 = value; break;
						case "time1": this.time1 = value; break;
						case "posX1": this.posX1 = value; break;
						case "keep1": this.keep1 = value; break;
						case "block2": this.block2 = value; break;
						case "time2": this.time2 = value; break;
						case "posX2": this.posX2 = value; break;
						case "keep2": this.keep2 = value; break;
						case "block3": this.block3 = value; break;
						case "time3": this.time3 = value; break;
						case "posX3": this.posX3 = value; break;
						case "keep3": this.keep3 = value; break;
						case "speed1": this.speed1 = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture); break;
						case "speed2": this.speed2 = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture); break;
						case "speed3": this.speed3 = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture); break;
				}
			}
		}

}
