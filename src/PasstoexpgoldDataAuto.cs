public class PasstoexpgoldDataAuto : IReader
{
		public int id;
		public float easystarexp;
		public float normalstarexp;
		public float hardstarexp;
		public int easystargold;
		public int normalstargold;
		public int hardstargold;
		/// <summary>
		/// Keys must match the header text exactly, case included. Unknown columns are skipped.
		/// Numbers parse with the invariant culture, so decimals take a dot on every device.
		/// </summary>
		public string this [string name]
		{
			set
			{
				switch(name)
				{
						case "id": this.id = int.Parse(value); break;
						case "easystarexp": this.easystarexp = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture); break;
						case "normalstarexp": this.normalstarexp = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture); break;
						case "hardstarexp": this.hardstarexp = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture); break;
						case "easystargold": this.easystargold = int.Parse(value); break;
						case "normalstargold": this.normalstargold = int.Parse(value); break;
						case "hardstargold": this.hardstargold = int.Parse(value); break;
				}
			}
		}

}
