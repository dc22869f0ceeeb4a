/*
 * Tests the game scene, scene 4, through the Play helpers: each test puts prefs in place and
 * starts the scene, then either sends input commands or calls the joc component's public members
 * directly, and checks boards, texts, prefs and printed output. HasRun and Swap search a cloned
 * board for a neighbouring swap that does or does not line up three, so no test depends on a
 * hand-built layout. Drag plays such a swap on the live board. Prefs are cleared only when the
 * test class is built, so a second Start in one test keeps the earlier keys unless they are set
 * again.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
	/// <summary>
	/// Shared prefs; tests append more pairs after a ';', and Start applies them in order, so a
	/// later pair with the same key wins.
	/// </summary>
	const string Level = "SCENARIU=2;NIVEL=1;INALTIME=6;LATIME=8;OBIECTIV=Goal;SUNETE=1;MUZICA=1";

	static joc Game() { return (joc)Find("Joc").GetComponent(typeof(joc)); }

	static bool HasRun(int[,] m)
	{
		// Each cell is compared with the two before it in its column and in its row, so every run
		// of three is caught at its last cell: a row 5 5 5 at j = 0..2 is found at j = 2. && binds
		// tighter than ||, so the test is vertical-or-horizontal.
		for (int i = 0; i < m.GetLength(0); i++)
			for (int j = 0; j < m.GetLength(1); j++)
				if (i >= 2 && m[i - 2, j] == m[i, j] && m[i - 1, j] == m[i, j] || j >= 2 && m[i, j - 2] == m[i, j] && m[i, j - 1] == m[i, j]) return true;
		return false;
	}

	// Two neighbouring cells whose swap lines up three, or lines up nothing.
	static int[] Swap(joc g, bool run)
	{
		// Cell indices run in row-major order; each is paired with the index one on and the index
		// g.c on.
		for (int a = 0; a < g.l * g.c; a++)
			foreach (int b in new int[] { a + 1, a + g.c })
			{
				// The pair a + 1 is skipped when b % g.c is 0, because the two cells then fall in
				// different first-dimension slots: with g.c = 8, a = 7 gives (0, 7) and b = 8
				// gives (1, 0).
				if (b >= g.l * g.c || b == a + 1 && b % g.c == 0) continue;
				// The swap is tried on a clone, so searching never changes the game's board.
				int[,] m = (int[,])g.m.Clone();
				m[a / g.c, a % g.c] = g.m[b / g.c, b % g.c];
				m[b / g.c, b % g.c] = g.m[a / g.c, a % g.c];
				// The first pair in scan order whose result matches run is returned.
				if (HasRun(m) == run) return new int[] { a, b };
			}
		return null;
	}

	// How many pieces of each type were cleared.
	static int[] Cleared(joc g) { return (int[])typeof(joc).GetField("preferat", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(g); }

	/// <summary>
	/// Cell indices come from the board as it stands now; the 1.5 s wait lets the swap and anything
	/// it sets off finish before the test goes on.
	/// </summary>
	static void Drag(bool run)
	{
		int[] cells = Swap(Game(), run);
		Run("drag " + cells[0] + " " + cells[1], "wait 1.5");
	}

	[Fact]
	public void StartLaysOutTheBoardAndTheGoals()
	{
		Start(4, Level + ";COS=1;MISCARI=10;TIMP=30;WEEDS=3;BONUS=2");
		Run("wait 0.5");
		joc g = Game();
		// 48 is 6 × 8 from INALTIME and LATIME in Level; Distinct keeps one object filling two
		// cells from counting twice.
		Assert.Equal(48, g.matrice.Cast<GameObject>().Distinct().Count(p => p != null && p.activeSelf));
		Assert.False(HasRun(g.m));
		Assert.Equal("peisaj2", Texture("Peisaj"));
		Assert.Equal(0, Find("Obiectiv").transform.position.x);
		Assert.Equal("Goal", Text(Find("Text_obiectiv")));
		Assert.True(Find("Cos") && Find("Rama") && Find("Timp"));
		Assert.Equal("10", Text(Find("Text_miscari")));
		Assert.Equal(3, GameObject.FindObjectsOfType(typeof(GameObject)).Count(o => o.name == "buruiana(Clone)"));
		Assert.Equal("fruct2", Texture("Fruct_bonus"));
		Assert.Contains("banner shown", output.ToString());
	}

	[Fact]
	public void OkSlidesTheGoalPanelAway()
	{
		Start(4, Level);
		// After OK and the slide, the panel and button are gone, and a scoring drag still goes
		// through.
		Run("wait 0.5", "tap OK", "wait 0.5");
		Assert.False(Find("Obiectiv") || Find("OK"));
		Drag(true);
		Assert.True(Game().scor > 0);
	}

	[Fact]
	public void ASwapThatLinesUpThreeScoresAndRefills()
	{
		// With this seed the first run found is of type 3, the bonus type.
		Start(4, Level + ";MISCARI=10;WEEDS=48;BONUS=3");
		Run("wait 0.5");
		joc g = Game();
		Vector3 at = g.matrice[0, 0].transform.position;
		// Cells 0 and 2 are not neighbours, so this drag moves nothing.
		Run("drag 0 2", "wait 0.5");
		Assert.Equal(at, g.matrice[0, 0].transform.position);
		// A neighbouring swap that lines up nothing is undone: position, score and moves stay as
		// they were.
		Drag(false);
		Assert.Equal(at, g.matrice[0, 0].transform.position);
		Assert.Equal(0, g.scor);
		Assert.Equal(10, g.miscari);
		Drag(true);
		Run("wait 2");
		int[] cleared = Cleared(g);
		Assert.True(cleared[3] > 0);
		// 20 points for each cleared piece plus 40 more for each of type 3: three of type 3 alone
		// give 60 + 120 = 180.
		Assert.Equal(20 * cleared.Sum() + 40 * cleared[3], g.scor);
		Assert.Equal(g.scor.ToString(), Text(Find("Text_scor")));
		Assert.Equal(9, g.miscari);
		// The weed count falls by the total cleared, and the buruiana clones on screen match it.
		Assert.Equal(48 - cleared.Sum(), g.ierburi);
		Assert.Equal(g.ierburi, GameObject.FindObjectsOfType(typeof(GameObject)).Count(o => o.name == "buruiana(Clone)"));
		Assert.True(g.gata);
		Assert.False(HasRun(g.m));
		// After the refill, cell objects are again named by their row-major index.
		for (int i = 0; i < 48; i++) Assert.Equal(i.ToString(), g.matrice[i / 8, i % 8].name);
	}

	[Fact]
	public void AMetGoalWinsAndSpentMovesLose()
	{
		// SCOR=20 lets one scoring drag meet the goal.
		Start(4, Level + ";SCOR=20");
		Drag(true);
		joc g = Game();
		Assert.True(Find("Level_completed"));
		Assert.Equal("You achieved\nthe score!", Text(Find("Text_level_completed")));
		Assert.Equal("Score: " + g.scor, Text(Find("Text_scor_completed")));
		Assert.Equal("Your best: " + g.scor, Text(Find("Text_best_score")));
		Assert.Equal(g.scor, PlayerPrefs.GetInt("S2N1SCOR"));
		Assert.Equal(g.fruct_preferat(), PlayerPrefs.GetInt("BONUS"));
		Assert.Equal("fruct" + g.fruct_preferat(), Texture("Fruct_preferat"));
		// Level's keys are still set; one move and an unreachable score make the next scoring drag
		// a loss.
		Start(4, "MISCARI=1;SCOR=100000");
		Drag(true);
		Assert.True(Find("Level_failed"));
		Assert.Equal("You ran out\nof moves...", Text(Find("Text_level_failed")));
	}

	[Fact]
	public void EscapeLeavesForTheMenuAndTheRightButtonTakesAScreenshot()
	{
		Start(4, Level);
		Run("rtap", "key Escape");
		Assert.Contains("screenshot FruitRush.png", output.ToString());
		Assert.Contains("banner hidden", output.ToString());
		Assert.Equal("ambianta_meniu", Find("Ambianta").audio.clip.name);
		Assert.True(Find("Ambianta").audio.isPlaying);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void TheWonScreenRetriesOrGoesOn()
	{
		Start(4, Level + ";SCOR=20");
		Drag(true);
		Run("tap Next");
		Assert.Equal(3, Application.loadedLevel);
		// The second level's values are given under S2N2-prefixed keys; after Next they appear
		// under the plain keys, and the board has 5 × 7 = 35 cells.
		Start(4, "NIVEL=1;SCOR=20;S2N2=1;S2N2OBIECTIV=Next;S2N2INALTIME=5;S2N2LATIME=7;S2N2SCOR=40");
		Drag(true);
		Run("tap Next");
		Assert.Equal("Next", PlayerPrefs.GetString("OBIECTIV"));
		Assert.Equal(5, PlayerPrefs.GetInt("INALTIME"));
		Assert.Equal(7, PlayerPrefs.GetInt("LATIME"));
		Assert.Equal(40, PlayerPrefs.GetInt("SCOR"));
		Assert.Equal(2, PlayerPrefs.GetInt("NIVEL"));
		Assert.Equal(35, Game().matrice.Length);
		Drag(true);
		Run("tap Retry");
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal(0, Game().scor);
		Drag(true);
		Run("key Escape");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void TheLostScreenRetriesOrQuits()
	{
		// Music off and TIMP=1, so the 1.5 s wait runs the clock out.
		Start(4, Level.Replace("MUZICA=1", "MUZICA=0") + ";TIMP=1");
		Run("wait 1.5");
		Assert.Equal("Time\nexpired...", Text(Find("Text_level_failed")));
		Run("tap Retry", "wait 1.5");
		Assert.DoesNotContain("ambianta_joc", output.ToString());
		// Retry reads the music pref again, so switching it on here makes the next retry play the
		// game ambience.
		PlayerPrefs.SetInt("MUZICA", 1);
		Run("tap Retry", "wait 1.5");
		Assert.Contains("sound ambianta_joc plays on Ambianta", output.ToString());
		Run("tap Quit");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Contains("banner hidden", output.ToString());
		Start(4, "TIMP=1;MUZICA=0");
		Run("wait 1.5", "key Escape");
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(Find("Ambianta").audio.isPlaying);
	}

	[Fact]
	public void GenLeavesOutFlaggedTypes()
	{
		Start(4, Level);
		// Each bool comes before a type; types after true never turn up in 40 draws, and both of
		// the others do.
		int[] drawn = Enumerable.Range(0, 40).Select(i => Game().gen(true, 2, false, 1, true, 0, false, 3)).Distinct().OrderBy(n => n).ToArray();
		Assert.Equal(new int[] { 1, 3 }, drawn);
	}

	[Fact]
	public void VerificaSwapsBackWhenNoRunFormsAndKeepsNamesOnCells()
	{
		Start(4, Level);
		joc g = Game();
		int[,] before = (int[,])g.m.Clone();
		int[] still = Swap(g, false);
		// A swap that forms no run returns false and leaves the board equal to its copy; one that
		// forms a run returns true and keeps the swapped values.
		Assert.False(g.verifica(still[0] / 8, still[0] % 8, still[1] / 8, still[1] % 8));
		Assert.Equal(before, g.m);
		int[] run = Swap(g, true);
		Assert.True(g.verifica(run[0] / 8, run[0] % 8, run[1] / 8, run[1] % 8));
		Assert.Equal(before[run[0] / 8, run[0] % 8], g.m[run[1] / 8, run[1] % 8]);
		for (int i = 0; i < 48; i++) Assert.Equal(i.ToString(), g.matrice[i / 8, i % 8].name);
	}

	[Fact]
	public void RefillMovesGapsToTheTopOfEachColumn()
	{
		Start(4, Level);
		joc g = Game();
		int[,] before = (int[,])g.m.Clone();
		// Column 0 loses its index-0 value and shifts down by one; column 3 loses indices 2 and 3
		// and becomes before[0], before[1], before[4], before[5], -1, -1.
		g.m[0, 0] = g.m[2, 3] = g.m[3, 3] = -1;
		g.refill();
		for (int i = 0; i < 5; i++) Assert.Equal(before[i + 1, 0], g.m[i, 0]);
		Assert.Equal(new int[] { before[0, 3], before[1, 3], before[4, 3], before[5, 3], -1, -1 }, Enumerable.Range(0, 6).Select(i => g.m[i, 3]));
		Assert.Equal(-1, g.m[5, 0]);
		Assert.Equal(before[5, 1], g.m[5, 1]);
	}

	[Fact]
	public void UmpleFillsGapsWithoutARunAndRenamesRowMajor()
	{
		Start(4, Level);
		joc g = Game();
		for (int j = 0; j < 8; j++)
		{
			// Empties indices 4 and 5 of the first dimension in both arrays before umple fills
			// them.
			g.matrice[5, j] = g.matrice[4, j] = null;
			g.m[5, j] = g.m[4, j] = -1;
		}
		g.umple();
		Assert.DoesNotContain(-1, g.m.Cast<int>());
		Assert.False(HasRun(g.m));
		for (int i = 0; i < 48; i++) Assert.Equal(i.ToString(), g.matrice[i / 8, i % 8].name);
	}

	[Fact]
	public void FructPreferatBreaksTiesToTheLowestType()
	{
		Start(4, Level);
		// Types 1 and 3 tie at 5 cleared; the lower, 1, is chosen.
		new int[] { 2, 5, 1, 5 }.CopyTo(Cleared(Game()), 0);
		Assert.Equal(1, Game().fruct_preferat());
	}

	[Fact]
	public void CeasCountsDownAndStopsAtMinusOne()
	{
		Start(4, Level + ";TIMP=3");
		Run("wait 1.1");
		Assert.Equal("1", Text(Find("Text_timp")));
		// With conditie_timp at -1 the clock no longer moves: no failure, and the text stays at 1.
		Game().conditie_timp = -1;
		Run("wait 3");
		Assert.False(Game().game_failed);
		Assert.Equal("1", Text(Find("Text_timp")));
	}

	[Fact]
	public void BasketsFillEvery22StepsAndThenTheScoreIsJudged()
	{
		Start(4, Level + ";COS=2");
		joc g = Game();
		// COS=2: 22 calls fill the first basket, and the 22nd call of the next round completes the
		// level.
		for (int i = 0; i < 22; i++) Assert.False(g.verifica_completat());
		Assert.Equal(1, g.conditie_cos);
		for (int i = 0; i < 21; i++) Assert.False(g.verifica_completat());
		Assert.True(g.verifica_completat());
		Assert.Equal("You filled\nup the basket!", Text(g.Text_level_completed));
		// COS=1 with an unreachable score: once the basket is full the score is judged and the
		// level fails.
		Start(4, "COS=1;SCOR=100000");
		g = Game();
		for (int i = 0; i < 22; i++) g.verifica_completat();
		Assert.True(g.game_failed);
		Assert.Equal("You didn't reach\n100000 score!", Text(g.Text_level_failed));
		Start(4, "COS=0;SCOR=0;WEEDS=2");
		Run("wait 0.1");
		g = Game();
		// With no basket and no score goal, the level completes only once no weeds are left.
		Assert.False(g.verifica_completat());
		g.ierburi = 0;
		Assert.True(g.verifica_completat());
	}
}
