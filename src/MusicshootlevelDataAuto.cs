/// <summary>
/// Holds one Musicshootlevel row; the indexer sets id as int and exp as an invariant float.
/// </summary>
public class MusicshootlevelDataAuto : IReader
{
		public int id;
		public float exp;
		public string this [string name]
		{
			set
			{
				switch(name)
				{
						case "id": this.id = int.Parse(value); break;
						case "exp": this.exp = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture); break;
				}
			}
		}

}
