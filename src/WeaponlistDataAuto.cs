/// <summary>
/// Holds one Weaponlist row, set column by column through the indexer that getData calls. gun, gold
/// and lifeatt parse as int, and goldatt and expatt parse as invariant floats. The other columns
/// are stored as text. Keys are case-sensitive, so the header must spell "Gunfiremusic" exactly.
/// </summary>
public class WeaponlistDataAuto : IReader
{
		public int id;
		public string weapon;
		public int gun;
		public int gold;
		public float goldatt;
		public float expatt;
		public int lifeatt;
		public string attdescript;
		public string aim;
		public string Gunfiremusic;
		public string this [string name]
		{
			set
			{
				switch(name)
				{
						case "id": this.id = int.Parse(value); break;
						case "weapon": this.weapon = value; break;
						case "gun": this.gun = int.Parse(value); break;
						case "gold": this.gold = int.Parse(value); break;
						case "goldatt": this.goldatt = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture); break;
						case "expatt": this.expatt = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture); break;
						case "lifeatt": this.lifeatt = int.Parse(value); break;
						case "attdescript": this.attdescript = value; break;
						case "aim": this.aim = value; break;
						case "Gunfiremusic": this.Gunfiremusic = value; break;
				}
			}
		}

}
