using System.Collections.Generic;
using LordeTec;
using Xunit;

// The rules that rest on the enum values — a shipped room row's type giving the match type and mode,
// MatchHelper's decisions by match type and room rule, and the 3-cushion pattern a shot's events are named by.
public class RuleTests
{
	[Fact]
	public void RoomRowsOfTheShippedGameTableDecideMatchTypeAndGameMode()
	{
		// Loads the tables TableUtil reads.
		UiKitTests.StartLobby();
		var expected = new[]
		{
			new { Room = 1101, Type = BS_DATA.EGAME_ROOM_TYPE._8BALL_1V1, Match = MatchType.OneVSOne, Mode = GameMode.Mode8Ball },
			new { Room = 1201, Type = BS_DATA.EGAME_ROOM_TYPE._8BALL_TOURNAMENT, Match = MatchType.Tournament, Mode = GameMode.Mode8Ball },
			new { Room = 2101, Type = BS_DATA.EGAME_ROOM_TYPE._3CUSHION_1V1, Match = MatchType.OneVSOne, Mode = GameMode.Mode3Cushion },
			new { Room = 2201, Type = BS_DATA.EGAME_ROOM_TYPE._3CUSHION_RACE, Match = MatchType.Race, Mode = GameMode.Mode3Cushion },
		};
		foreach (var room in expected)
		{
			// The shipped row's type is checked first, so a changed table fails here rather than
			// in what SetGameInfo derives from it.
			Assert.Equal(room.Type, TableUtil.gameTable(room.Room).game_RoomType);
			RoomUtils.SetGameInfo(room.Room);
			Assert.Equal(room.Match, GlobalGameData.Instant.matchType);
			Assert.Equal(room.Mode, GlobalGameData.Instant.gameMode);
			Assert.Equal(room.Mode == GameMode.Mode3Cushion, RoomUtils.IsCurrentMatchCarom());
		}
		// After the loop the last room set, 2201, is still current: a race, which has no turn
		// over.
		Assert.True(RoomUtils.IsCurrentMatchRace());
		Assert.False(MatchHelper.hasTurnOverMatch());
	}

	[Fact]
	public void MatchHelperKeepsTheTurnOverOnlyInMatchesAgainstAnotherPlayer()
	{
		UiKitTests.StartLobby();
		// The first list plays alone; the second has another player in the match.
		var solo = new[] { MatchType.Exercise, MatchType.MissionStage, MatchType.Race, MatchType.ClubRace, MatchType.ClubTournamentPrematch };
		var versus = new[] { MatchType.OneVSOne, MatchType.AllIn, MatchType.Tournament, MatchType.Friend, MatchType.ClubTournament };
		foreach (MatchType type in solo)
		{
			GlobalGameData.Instant.matchType = type;
			Assert.False(MatchHelper.hasTurnOverMatch(), type.ToString());
		}
		foreach (MatchType type in versus)
		{
			GlobalGameData.Instant.matchType = type;
			Assert.True(MatchHelper.hasTurnOverMatch(), type.ToString());
			Assert.False(MatchHelper.isMissionStage());
		}
		// Only MissionStage counts as a mission stage; the loop above checked every versus type
		// against it.
		GlobalGameData.Instant.matchType = MatchType.MissionStage;
		Assert.True(MatchHelper.isMissionStage());
	}

	[Fact]
	public void ChampionRoomRuleFromTheServerOverridesTheRoomRuleUntilTheNextReady()
	{
		UiKitTests.StartLobby();
		RoomUtils.SetGameInfo(2101);    // 3-cushion standard
		Assert.False(MatchHelper.isChampionRoomMatch());
		Assert.Equal(BS_DATA.EGAME_ROOM_RULE1._3CUSHION_STANDARD, MatchHelper.GetRoomMatchRule());
		Assert.False(MatchHelper.Is3CushionBettingRule());
		Assert.False(MatchHelper.is3CushionOutsideRailScore());

		// The champion info's rule and target score take the place of those of room 2101.
		NetworkSession.Instant.On_rs_champ_match_info(UiKitTests.Packet(new rs_champ_match_info
			{ gameRule = (int)BS_DATA.EGAME_ROOM_RULE1._3CUSHION_BETTING_OUTSIDERAIL, targetScore = 12 }));
		Assert.True(MatchHelper.isChampionRoomMatch());
		Assert.True(MatchHelper.Is3CushionBettingRule());
		Assert.True(MatchHelper.is3CushionOutsideRailScore());
		Assert.Equal(12, MatchHelper.GetChampionRoomMatchScore());

		// The next ready clears the champion rule. The outside-rail scoring goes with it back to
		// the room's standard rule.
		NetworkSession.Instant.On_rs_pvp_ready(UiKitTests.Packet(new rs_pvp_ready()));
		Assert.False(MatchHelper.isChampionRoomMatch());
		Assert.False(MatchHelper.is3CushionOutsideRailScore());
	}

	// The cue ball's events of one shot: -n hits ball n, n hits wall n; at the first wall the ball turns back or runs on.
	static List<Event3Cushion> Shot(bool turnsBack, params int[] hits)
	{
		var list = new List<Event3Cushion>();
		// Event ids are list positions, and the start event is 0. The cue ball starts at (0.5,
		// 0.3), heading along +x.
		var start = new Event3Cushion(0);
		start.SetInitBall(0, new Vect(0.5, 0.3, 0), Vect.zero, 0, 0, new Vect(1, 0, 0), 0);
		list.Add(start);
		bool firstWall = true;
		foreach (int hit in hits)
		{
			var e = new Event3Cushion(list.Count);
			if (hit < 0)
				e.SetBallCollision(0, -hit, new Vect(0.6, 0.3, 0), new Vect(0.65, 0.3, 0), Vect.zero, new Vect(1, 1, 0), new Vect(1, 0, 0), list.Count);
			else
			{
				e.SetWallCollision(0, hit, new Vect(0.7, 0.1, 0), Vect.zero, new Vect(0, 1, 0), list.Count);
				if (firstWall)
				{
					// The event linked before the first wall turns clockwise. A wall event turning
					// the other way is what makes the shot turn back; the same way runs on.
					var before = new Event3Cushion(list.Count) { rotation = ROTATIONTYPE.ROTATE_CW };
					e.rotation = turnsBack ? ROTATIONTYPE.ROTATE_CCW : ROTATIONTYPE.ROTATE_CW;
					e.SetLinkedEvent(before);
					firstWall = false;
				}
			}
			list.Add(e);
		}
		return list;
	}

	static CaromBilliardsPattern Recognise(List<Event3Cushion> shot)
	{
		var pattern = new CaromBilliardsPattern();
		pattern.Start();
		pattern.Update3CushionPattern(shot);
		return pattern;
	}

	[Fact]
	public void ThreeCushionShotIsNamedByItsPatternAndMatchesMissionTags()
	{
		UiKitTests.StartLobby();
		// Cleared so the names are built from the language table StartLobby just loaded.
		Cushion3PatternName._patternNameMap = null;   // the names are read from the language table once, when first asked for
		new GameManager().OnEnter(PhysicGameType.GAME_3CUSHION, 1, false);
		GlobalGameData.Instant.matchType = MatchType.OneVSOne;

		// ball first, then long - short - long cushions: the turn at the first cushion tells 'in long' from 'out short'
		CaromBilliardsPattern inLong = Recognise(Shot(true, -1, 1, 4, 2));
		Assert.Equal("INLONG", inLong.GetMatchPatternKeyName());
		Assert.Equal(Localization.Get("11100073"), inLong.GetMatchPatternName());
		// The tags are comma-separated, and any one of them matching is enough. The shot's own tag
		// alone does not match the other one.
		Assert.True(inLong.IsPatternMatch("outshort,inlong", false));
		Assert.False(inLong.IsPatternMatch("outshort", false));

		CaromBilliardsPattern outShort = Recognise(Shot(false, -1, 1, 4, 2));
		Assert.Equal("OUTSHORT", outShort.GetMatchPatternKeyName());
		Assert.Equal(Localization.Get("11100070"), outShort.GetMatchPatternName());

		// cushion before the ball: ticky; ball, short, long, long: cut
		Assert.Equal(Localization.Get("11100075"), Recognise(Shot(false, 1, -1, 1, 4)).GetMatchPatternName());
		// In the shots here walls 1 and 2 are the long cushions and 4 is a short one.
		Assert.Equal("cut", Recognise(Shot(true, -1, 4, 1, 2)).GetMatchPatternTag());
	}

	// A rail bank (a long cushion, the ball, a short cushion, the other long cushion) keeps its name when it takes the
	// other short cushion, the pattern's mirror.
	[Fact]
	public void MirroredRailBankIsNamedRailBank()
	{
		UiKitTests.StartLobby();
		Cushion3PatternName._patternNameMap = null;
		new GameManager().OnEnter(PhysicGameType.GAME_3CUSHION, 1, false);
		GlobalGameData.Instant.matchType = MatchType.OneVSOne;

		Assert.Equal(Localization.Get("11100076"), Recognise(Shot(false, 1, -1, 4, 2)).GetMatchPatternName());
		// Wall 3 is the other short cushion. The same order of long, ball, short, long gives the
		// same name.
		Assert.Equal(Localization.Get("11100076"), Recognise(Shot(false, 1, -1, 3, 2)).GetMatchPatternName());
	}
}
