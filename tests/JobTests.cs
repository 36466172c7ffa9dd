/*
 * Drives the game through Player and checks where it ends up: each Run captures the console,
 * restarts the engine with Player.Start and applies the steps, after which the tests read
 * Application.loadedLevelName, stored PlayerPrefs values, what Find can see and the printed lines.
 * A new Run inside a test begins again from a cleared engine, while Player.Step goes on in the
 * same one.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests {
    static string Run(params string[] steps) { return RunOn(false, steps); }

    static string RunOn(bool android, params string[] steps) {
        StringWriter output = new StringWriter();
        // Captured from Start on, so the output holds the splash and first menu lines as well as
        // the steps'.
        Console.SetOut(output);
        Player.Start(android);
        foreach (string step in steps) Player.Step(step);
        return output.ToString();
    }

    /// <summary>
    /// True only while the object and every parent are shown, since Find skips hidden ones.
    /// </summary>
    static bool Shown(string name) { return GameObject.Find(name) != null; }

    /// <summary>
    /// Counts whole lines equal to the pattern, allowing a trailing \r; "mainmenu sound plays"
    /// matches only that exact line. The text is read as a regular expression.
    /// </summary>
    static int Count(string output, string line) { return Regex.Matches(output, "^" + line + "\r?$", RegexOptions.Multiline).Count; }

    [Fact]
    public void Start_loads_the_menu_stores_the_first_run_and_slides_the_buttons_in() {
        string output = Run();
        Assert.Equal("mainmenu", Application.loadedLevelName);
        // Values the first run is expected to store, in the order of the key names.
        Assert.Equal(new[] { 0, 2, 1, 1 }, new[] { "flag_player_no", "flag_oplayer_no", "sound", "is_match_start" }.Select(PlayerPrefs.GetInt));
        Assert.Contains("banner shown", output);
        Assert.Contains("abtn_setting animation in_setting", output);
        Assert.Equal(9, Count(output, "mainmenu sound plays"));
        // The first menu's plays happen before sound=0, so an unchanged total of 9 means the
        // return visit played none.
        output = Run("sound=0", "abtn_setting", "Back");
        // Only the text after the last "level mainmenu", the return from setting, is counted.
        Assert.Equal(3, Count(output.Substring(output.LastIndexOf("level mainmenu")), "abtn_QuickPlay animation in_quickplay"));
        Assert.Equal(9, Count(output, "mainmenu sound plays"));
    }

    [Fact]
    public void A_tap_shows_the_selected_texture_plays_the_click_with_sound_on_and_acts() {
        string output = Run("Rating", "sound=0", "MoreGames");
        // Removing \r lets the expected order hold on either line ending: selected texture, then
        // click sound, then a URL opened.
        Assert.Contains("Rating texture Rating selected\nRating sound plays\nopen ", output.Replace("\r", ""));
        Assert.Contains("Rating texture Rating normal", output);
        // sound=0 was stored before this tap.
        Assert.Equal(0, Count(output, "MoreGames sound plays"));
        Assert.Contains("MoreGames texture MoreGames selected", output);
    }

    [Fact]
    public void On_android_only_a_touch_that_ends_on_the_button_acts() {
        RunOn(true, "New_tounament");
        Assert.Equal("shop_football", Application.loadedLevelName);
        // On Android a direct OnMouseUp is expected to do nothing.
        Player.Step("Back.OnMouseUp");
        Assert.Equal("shop_football", Application.loadedLevelName);
        Rect back = GameObject.Find("Back").GetComponent<GUITexture>().pixelInset;
        // The touch begins on Back but ends at (-1, -1), outside every inset since all start at x
        // 0, so no load should follow.
        Player.TouchScreen(back.center, new Vector2(-1, -1));
        Assert.Equal("shop_football", Application.loadedLevelName);
    }

    [Fact]
    public void Quick_match_goes_through_quickplay_showing_both_teams() {
        string output = Run("abtn_QuickPlay");
        Assert.Equal("Quickplay", Application.loadedLevelName);
        Assert.Contains("interstitial ad shown", output);
        Assert.Contains("Loading shown", output);
        Assert.Equal(1, PlayerPrefs.GetInt("is_Quickmatch"));
        Assert.Contains("OpponentTeam text \"Bears\"", output);
        Assert.Contains("OpponentTeam texture Bears flag", output);
        Player.Step("Play_Qmatch");
        Assert.Equal("Basket_Match", Application.loadedLevelName);
        // A fresh menu's Play_quick_match button is expected to go straight to the match.
        Run("Play_quick_match");
        Assert.Equal("Basket_Match", Application.loadedLevelName);
    }

    [Fact]
    public void Tournament_entry_skips_setup_once_a_draw_is_stored() {
        // A stored quick-match flag is expected to be cleared on entering the tournament.
        Run("is_Quickmatch=1", "Play_tounament");
        Assert.Equal("tounament_1", Application.loadedLevelName);
        Assert.Equal(0, PlayerPrefs.GetInt("is_Quickmatch"));
        Run("is_tounament_team_set=1", "abtn_tournament");
        Assert.Equal("tounament_2", Application.loadedLevelName);
    }

    [Fact]
    public void The_draw_picks_four_distinct_opponents_never_the_player() {
        // The draw is random and unseeded, so it is repeated 30 times by messaging set_tounament
        // directly; each draw must give four distinct teams among the eight indices 0 to 7, never
        // the player's 3.
        Run("flag_player_no=3", "abtn_tournament");
        for (int i = 0; i < 30; i++) {
            Player.Step("Play_Status.set_tounament");
            int[] drawn = Enumerable.Range(0, 4).Select(n => PlayerPrefs.GetInt("group_t_" + n)).ToArray();
            Assert.Equal(4, drawn.Distinct().Count());
            Assert.DoesNotContain(3, drawn);
            Assert.All(drawn, team => Assert.InRange(team, 0, 7));
        }
        Player.Step("Play_Status");
        Assert.Equal("tounament_2", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("is_tounament_team_set"));
        Assert.Equal(0, PlayerPrefs.GetInt("tounament_status"));
    }

    [Fact]
    public void A_round_shows_this_rounds_opponent_and_new_tournament_clears_the_draw() {
        // Stage 2 is stored before leaving and re-entering, so the opponent is the team stored as
        // group_t_2; the player's flag is teams[0], Eagles, since flag_player_no is 0 after Start.
        string output = Run("abtn_tournament", "Play_Status", "tounament_status=2", "Back", "Play_tounament");
        int opponent = PlayerPrefs.GetInt("group_t_2");
        Assert.Equal(opponent, PlayerPrefs.GetInt("flag_oplayer_no"));
        // Only the revisit of tounament_2 is searched.
        Assert.Contains("OpponentFlag texture " + Player.teams[opponent] + " flag", output.Substring(output.LastIndexOf("level tounament_2")));
        Assert.Contains("PlayerFlag texture Eagles flag", output);
        Player.Step("New_tounament");
        Assert.Equal("tounament_1", Application.loadedLevelName);
        Assert.Equal(0, PlayerPrefs.GetInt("is_tounament_team_set"));
        Run("abtn_tournament", "Play_Status", "Play_Tmatch");
        Assert.Equal("Basket_Match", Application.loadedLevelName);
    }

    [Fact]
    public void The_match_plays_music_with_sound_on_and_shows_both_teams() {
        string output = Run("abtn_QuickPlay", "Play_Qmatch");
        string match = output.Substring(output.IndexOf("level Basket_Match"));
        // Counted in the match part of the output only.
        Assert.Equal(2, Count(match, "Music sound plays"));
        Assert.Contains("banner shown", match);
        Assert.Contains("OpponentTeam text \"Bears\"", match);
        output = Run("sound=0", "abtn_QuickPlay", "Play_Qmatch");
        Assert.Contains("Music sound stops", output);
        Assert.Equal(0, Count(output, "Music sound plays"));
    }

    [Fact]
    public void Pause_freezes_the_match_until_resume_unless_the_game_is_over() {
        // With timeScale 0 each later step's second runs just its 60 frames.
        string output = Run("abtn_QuickPlay", "Play_Qmatch", "Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("PauseWindow"));
        Player.Step("Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("PauseWindow"));
        Player.Step("Pause");
        // GameOver is hidden, so this taps the Mainmenu inside PauseWindow.
        Player.Step("Mainmenu");
        Assert.Equal("mainmenu", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
        // With is_game_over stored, Pause is expected to leave time running and the window hidden.
        Run("abtn_QuickPlay", "Play_Qmatch", "is_game_over=1", "Pause");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("PauseWindow"));
    }

    [Fact]
    public void The_winner_is_named_and_a_draw_is_said() {
        // Traced: 3 to 0 names the player's team Eagles, 3 to 5 the opponent Bears, 5 to 5 a draw,
        // each as one Result text line.
        string output = Run("abtn_QuickPlay", "Play_Qmatch", "score_player=3", "Result.winner", "score_opponent=5", "Result.winner", "score_player=5", "Result.winner");
        Assert.Contains("Result text \"Eagles  Is Winer\"\nResult text \"Bears  Is Winer\"\nResult text \"WithDraw !\"", output.Replace("\r", ""));
    }

    /// <summary>
    /// A row gives match kind, goals for and against, stage stored before the result, whether Next
    /// rather than Replay shows, and the stage afterwards; the second row, a 1 to 0 tournament win
    /// at stage 2, expects Next and stage 3.
    /// </summary>
    [Theory]
    [InlineData(true, 1, 0, 3, false, 3)]
    [InlineData(false, 1, 0, 2, true, 3)]
    [InlineData(false, 1, 0, 3, false, 0)]
    [InlineData(false, 0, 1, 0, true, 1)]
    [InlineData(false, 0, 1, 1, false, 0)]
    [InlineData(false, 1, 1, 1, false, 0)]
    public void The_result_offers_next_or_replay_by_match_kind_outcome_and_stage(bool quick, int scored, int conceded, int stage, bool next, int stageAfter) {
        // For a quick match the third entry only stores a value named key as 0, in place of the
        // tournament's Play_Tmatch tap, so both lists have the same later steps.
        Run(quick ? "abtn_QuickPlay" : "abtn_tournament", quick ? "Play_Qmatch" : "Play_Status", quick ? "key=0" : "Play_Tmatch",
            "score_player=" + scored, "score_opponent=" + conceded, "tounament_status=" + stage, "Result.winner", "Result.manage_window");
        Assert.True(Shown("GameOver"));
        // Next and Replay sit inside GameOver, so Shown also needs the window shown; exactly one
        // is expected.
        Assert.Equal(next, Shown("Next"));
        Assert.Equal(!next, Shown("Replay"));
        Assert.Equal(stageAfter, PlayerPrefs.GetInt("tounament_status"));
        // The draw flag is expected set only when Next is offered.
        Assert.Equal(next ? 1 : 0, PlayerPrefs.GetInt("is_tounament_team_set"));
    }

    [Fact]
    public void After_the_match_next_next_half_and_replay_load_their_scenes() {
        Run("abtn_tournament", "Play_Status", "Play_Tmatch", "Result.manage_window", "Next");
        Assert.Equal("tounament_2", Application.loadedLevelName);
        Run("abtn_QuickPlay", "Play_Qmatch", "Result.manage_window", "Next_half");
        Assert.Equal("Basket_Match", Application.loadedLevelName);
        Assert.Equal(0, PlayerPrefs.GetInt("is_match_start"));
        Run("abtn_QuickPlay", "Play_Qmatch", "Result.manage_window", "Replay");
        Assert.Equal("Basket_Match", Application.loadedLevelName);
        // A lost round at stage 1 followed by Replay expects tounament_1, both scores cleared and
        // time running.
        Run("abtn_tournament", "Play_Status", "Play_Tmatch", "score_player=1", "score_opponent=2", "tounament_status=1",
            "Result.winner", "Result.manage_window", "Pause", "Replay");
        Assert.Equal("tounament_1", Application.loadedLevelName);
        Assert.Equal(0, PlayerPrefs.GetInt("score_player") + PlayerPrefs.GetInt("score_opponent"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void The_other_menu_buttons_open_their_screens_pages_and_share() {
        Run("abtn_setting");
        Assert.Equal("setting", Application.loadedLevelName);
        Player.Step("Back");
        Assert.Equal("mainmenu", Application.loadedLevelName);
        Assert.Contains("game shared", Run("Share"));
        // Escape is expected to quit from the menu and, in the next run, from Quickplay.
        Assert.Contains("quit", Run("Escape"));
        Assert.Contains("quit", Run("abtn_QuickPlay", "Escape"));
        Run("Helps");
        Assert.True(Shown("Help"));
        // With Help shown, New_tounament is expected to stay on mainmenu; from a fresh menu it
        // opens shop_football.
        Player.Step("New_tounament");
        Assert.Equal("mainmenu", Application.loadedLevelName);
        Run("New_tounament");
        Assert.Equal("shop_football", Application.loadedLevelName);
    }
}
