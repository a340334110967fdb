using System;
using System.Collections.Generic;
using System.Xml;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// cs_xml_data's parsing of the patch files' shapes (network.md §9) and its failure paths, on a fresh data
	/// object as the loading scene prepares it (initXMLData).
	/// </summary>
	public class DataTests
	{
		static cs_xml_data Fresh()
		{
			cs_xml_data data = new cs_xml_data();
			data.initXMLData();
			return data;
		}

		[Fact]
		public void UpdateXmlGivesEachPathItsGroupVersion()
		{
			cs_xml_data data = Fresh();
			data.loadVer("<data><setting ver=\"7\"><a path=\"item.xml\"/><b path=\"slots.xml\"/></setting>" +
				"<bundle ver=\"12\"><c path=\"plate7.asset\"/></bundle></data>");
			Assert.Equal(7, data.getVer("item.xml"));
			Assert.Equal(7, data.getVer("slots.xml"));
			Assert.Equal(12, data.getVer("plate7.asset"));
			Assert.Equal(-1, data.getVer("announce.xml"));
			// A path listed twice is an error of the file.
			Assert.Throws<ArgumentException>(() => data.loadVer("<data><g ver=\"1\"><a path=\"item.xml\"/></g></data>"));
		}

		[Fact]
		public void AliasFileReadsRecordsThroughAliasAndDefine()
		{
			cs_xml_data data = Fresh();
			// The record tag and the "exp" attribute are renamed by ALIAS; game codes are DEFINE names.
			data.loadLevel("<root><ALIAS level=\"lv\" exp=\"need\"/><DEFINE RLT=\"5\" BJ=\"4\"/>" +
				"<lv id=\"1\" need=\"0\" game1=\"0\" limit1=\"0\"/>" +
				"<lv id=\"2\" need=\"10\" game1=\"RLT\" limit1=\"5000\" game2=\"BJ\" limit2=\"20000\"/>" +
				"<lv id=\"3\" need=\"30\" game1=\"RLT\" limit1=\"3000\"/>" +
				"<lv id=\"4\" need=\"70\" game1=\"0\"/></root>");
			Assert.Equal(4, data.getLevelData(4).getLevel);
			Assert.Equal(3000.0, data.getLevelUpExp(3)); // the file keeps exp / 100
			Assert.Equal(1, data.getLevelByExp(-5));
			Assert.Equal(1, data.getLevelByExp(999));
			Assert.Equal(2, data.getLevelByExp(1000));
			Assert.Equal(3, data.getLevelByExp(6999));
			// Past the last threshold the player is at the top level.
			Assert.Equal(4, data.getLevelByExp(7000));
			Assert.Equal(4, data.getLevelByExp(1e9));
			// Roulette (5) and blackjack (4) unlock at the levels that name them, in order.
			Assert.Equal(new[] { 0, 2, 3 }, new[] { data.getRouletteLockLV(0), data.getRouletteLockLV(1), data.getRouletteLockLV(2) });
			Assert.Equal(-1, data.getRouletteLockLV(3));
			Assert.Equal(2, data.getBlackJackLockLV(1));
			// A file without the ALIAS for its records fails.
			Assert.Throws<KeyNotFoundException>(() => data.loadLevel("<root><lv id=\"1\"/></root>"));
		}

		[Fact]
		public void StringXmlKeepsFirstTextAndAnswersUnknownIdWithIt()
		{
			cs_xml_data data = Fresh();
			data.loadString("<root><str id=\"2003\" title=\"Logged in elsewhere\"/><str id=\"2003\" title=\"again\"/>" +
				"<str id=\"2004\" title=\"\"/></root>");
			Assert.Equal("Logged in elsewhere", data.getStr(2003));
			Assert.Equal(string.Empty, data.getStr(2004));
			Assert.Equal("1264", data.getStr(1264));
		}

		[Fact]
		public void RowFilesKeepOrderAndReadEmptyAsZero()
		{
			cs_xml_data data = Fresh();
			data.loadBingoLines("<data><row id=\"9\" bingo_para1=\"0\" bingo_para2=\"6\" bingo_para3=\"12\" bingo_para4=\"18\" bingo_para5=\"24\"/>" +
				"<row id=\"1\" bingo_para1=\"0\" bingo_para2=\"1\" bingo_para3=\"2\" bingo_para4=\"3\"/></data>");
			Assert.Equal(9, data.getBingoLineID(0));
			Assert.Equal(new[] { 0, 6, 12, 18, 24 }, data.getBingoLines(0));
			Assert.Equal(new[] { 0, 1, 2, 3, 0 }, data.getBingoLines(1));

			data.loadLotteryCombo("<data><row id=\"3\" total_sel_number=\"7\" total_winning_number=\"3\" total_ticket=\"35\" " +
				"total_match_1_ticket=\"4\" total_match_2_ticket=\"18\" total_match_3_ticket=\"12\" total_match_4_ticket=\"1\" " +
				"total_match_5_ticket=\"x\"/></data>");
			cs_lottery_combo_xml combo = data.getLotteryCombo(3);
			Assert.Equal(7, combo.getTotalSelNumber);
			Assert.Equal(35, combo.getTotalTicket);
			Assert.Equal(new[] { 4, 18, 12, 1, 0, 0 }, combo.getTotalMatchTicket);
			Assert.Null(data.getLotteryCombo(4));
			Assert.Throws<ArgumentException>(() => data.loadLotteryCombo("<data><row id=\"3\"/></data>"));
		}

		[Fact]
		public void BetSettingGivesMaxBetByLevelForThemeOrGameDefault()
		{
			cs_xml_data data = Fresh();
			data.loadBetSetting("<data>" +
				"<row id=\"1\" gameid=\"7\" theme_list=\"0\" bet_id=\"1\" bet=\"100\" lv=\"1\"/>" +
				"<row id=\"2\" gameid=\"7\" theme_list=\"0\" bet_id=\"2\" bet=\"500\" lv=\"5\"/>" +
				"<row id=\"3\" gameid=\"7\" theme_list=\"2,3\" bet_id=\"3\" bet=\"1000\" lv=\"1\"/>" +
				"<row id=\"4\" gameid=\"7\" theme_list=\"3\" bet_id=\"4\" bet=\"5000\" lv=\"10\"/>" +
				"<row id=\"5\" gameid=\"8\" theme_list=\"3\" bet_id=\"5\" bet=\"9\" lv=\"1\"/></data>");
			// The theme's own rows, the last one the level reaches.
			Assert.Equal(1000, data.getMaxLimitBet(7, 7, 3));
			Assert.Equal(5000, data.getMaxLimitBet(10, 7, 3));
			Assert.Equal(new uint[] { 1000 }, new List<uint>(data.getTargetBetSettingDatasKeyIsBet(7, 2).Keys));
			// A theme without rows takes the game's theme-0 rows.
			Assert.Equal(500, data.getMaxLimitBet(7, 7, 9));
			Assert.Equal(0, data.getMaxLimitBet(0, 7, 9));
		}

		[Fact]
		public void MalformedFileOrLoadAfterFinishFails()
		{
			cs_xml_data data = Fresh();
			Assert.Throws<XmlException>(() => data.loadString("<root><str id=\"1\" title=\"a\"></root>"));
			// A number list must be numbers throughout.
			Assert.Throws<FormatException>(() => data.loadBetSetting("<data><row id=\"1\" gameid=\"7\" theme_list=\"1,x\"/></data>"));
			data.XMLReadFinish();
			Assert.True(data.isXMLReadFinish);
			Assert.Throws<NullReferenceException>(() => data.loadString("<root/>"));
		}
	}
}
