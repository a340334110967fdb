// Stand-in for the game server: the news list.
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace GameServer
{
	/// <summary>
	/// The news list (client action CtsGetNewsList → UPDATE_NEWS): the items of DataDir/server/news.xml,
	/// each `item` with its play area (cs_main.onUpdateNews shows areas 1-9), game and text
	/// ("name,amount" for the win layouts).
	/// </summary>
	public static class News
	{
		public const string FILE = "server/news.xml";
		/// <summary>An item stays valid this long (its expiration time).</summary>
		public const long VALID_SEC = 3600;

		// u16 count; each u64 expiration, u32 table, u8 game, u16 play area, u32 account, u16 type,
		// u32 param A, u32 param B, u16 text length, the text
		public static void OnGetList(Session s, int a, int b)
		{
			string path = Path.Combine(s.Server.DataDir, FILE);
			XElement[] items = File.Exists(path) ? XDocument.Load(path).Root.Elements("item").ToArray() : new XElement[0];
			long expire = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() + VALID_SEC;
			Reply m = new Reply(Social.PRT_UPDATE_NEWS).Short(items.Length);
			foreach (XElement item in items)
			{
				int game = (int)item.Attribute("game");
				m.Bytes(System.BitConverter.GetBytes(expire)).UInt(0).Byte(game).Short((int)item.Attribute("area"))
					.UInt(0).Short(0).UInt(0).UInt((uint)game).ShortString((string)item.Attribute("text"));
			}
			s.Send(m);
		}
	}
}
