/*
 * Adds licence, channel and category pairs after the base query attributes; category stays empty
 * until setCategory is called, and it is read only when the report thread builds the URL.
 */
using System.Web;

namespace libbjregistrouso
{
	public class RegistroUsoVELDAREX : RegistroUso
	{
		public string licence { get; set; } = "";

		public string channel { get; set; } = "";

		private string categoria = "";

		public RegistroUsoVELDAREX(string id, string installationId, string currentVersion, string licence, string channel) :
		base(id, installationId, currentVersion)
		{
            this.licence = licence;
            this.channel = channel;
		}

		public void setCategory(string cat)
		{
			categoria = cat;
		}
		protected override string getURIAttributes()
		{
			return base.getURIAttributes() + "&licence=" + licence + "&channel=" + channel + "&category=" + categoria;
		}
	}
}
