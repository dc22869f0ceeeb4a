/*
 * Runs a match-three board of l rows by c columns, with row 0 at the bottom. Start reads the
 * level's goals from PlayerPrefs, parks four pools of piece objects off-screen, and fills the
 * board through initial, keeping each cell's kind in m and its object in matrice, two grids that
 * must always be changed together. Update takes a press on one piece and a drag onto a neighbour,
 * animates the swap, and lets verifica keep it only if a line of three appears. distruge then
 * removes marked pieces, scores them and checks goals; if play goes on, refill, umple and a
 * delayed verifica2 handle falling pieces and cascades, while gata blocks input. Goals end the
 * level through game_complete or the game_failed flag.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class joc : MonoBehaviour
{
	/// <summary>
	/// Indices 0 to 3 are the piece kinds that Start pools; index 4 is the weed overlay that weeds_
	/// instantiates.
	/// </summary>
	public GameObject[] fructe;

	public GameObject Podea;

	/// <summary>
	/// Board objects by [row, column]; cells are null between a piece's removal in distruge and its
	/// replacement in umple.
	/// </summary>
	public GameObject[,] matrice;

	/// <summary>
	/// Kind of each cell, 0 to 3, or -1 once distruge has cleared it.
	/// </summary>
	public int[,] m;

	/// <summary>
	/// Start position of the first selected piece, which is also the target that atins2 moves to;
	/// t2 is the reverse.
	/// </summary>
	public Vector3 t1;

	public Vector3 t2;

	/// <summary>
	/// Side of one cell in world units, set in Start from the camera's view.
	/// </summary>
	public float latura;

	public GameObject Fundal;

	public GameObject Particle1;

	public GameObject Particle2;

	public AudioClip sunet_splash;

	/// <summary>
	/// Per column, how many new pieces umple has placed so far, so they stack upward above the
	/// board.
	/// </summary>
	public int[] contor;

	public AudioClip sunet_schimba;

	public AudioClip sunet_schimba_inapoi;

	public AudioClip sunet_splash2;

	public AudioClip ambianta_meniu;

	public GameObject Puncte;

	/// <summary>
	/// One pair of particle objects per cell, set at that cell's position by initial and played
	/// there by distruge.
	/// </summary>
	public GameObject[,] p1;

	public GameObject[,] p2;

	/// <summary>
	/// Pools of s by s objects, one per kind. A piece counts as free while it sits at its parking
	/// spot beyond 6 units from the centre, which is the test ia_fruct uses.
	/// </summary>
	public GameObject[,] fruct0;

	public GameObject[,] fruct1;

	public GameObject[,] fruct2;

	public GameObject[,] fruct3;

	public int s;

	public GameObject Completat;

	/// <summary>
	/// Basket progress, raised once per distruge run up to 22.
	/// </summary>
	public int puncte;

	public GameObject Cos;

	public Texture2D img_cos_gol;

	public Texture2D img_cos_plin;

	public float complet_xinitial;

	public float complet_scale_initial;

	public GameObject Level_completed;

	public AudioClip ambianta_joc;

	public GameObject Ambianta;

	public GameObject Obiectiv;

	public GameObject Text_obiectiv;

	public GameObject Rama;

	public GameObject Miscari;

	public GameObject Text_scor;

	public int miscari;

	public GameObject Text_miscari;

	public GameObject Scor_bonus;

	public GameObject Fruct_bonus;

	/// <summary>
	/// Kind that earns an extra 40 points when cleared; -1 matches no kind.
	/// </summary>
	public int fruct_bonus = -1;

	public Texture2D[] peisaje;

	public RaycastHit hit;

	public Ray ray;

	public GameObject atins1;

	public GameObject atins2;

	/// <summary>
	/// True while a swap that made no line moves the two pieces back.
	/// </summary>
	public bool nuebun;

	public GameObject Level_failed;

	public int l;

	public int c;

	/// <summary>
	/// True when the board is idle and a new selection may begin.
	/// </summary>
	public bool gata = true;

	public int[] v;

	/// <summary>
	/// Set to 1 for each cell in a line of three; distruge clears it by allocating a new array.
	/// </summary>
	public int[,] mark;

	public AudioClip sunet_game_completed;

	public GameObject Fruct_preferat;

	public AudioClip weed_cut;

	public int scor;

	public AudioClip sunet_cos_plin;

	public ParticleSystem animatie_cos_plin;

	public GameObject Peisaj;

	/// <summary>
	/// Count of cleared pieces per kind, read by fruct_preferat.
	/// </summary>
	private int[] preferat = new int[4];

	public Texture2D[] texturi;

	public GameObject Text_best_score;

	public GameObject Timp;

	public GameObject Text_timp;

	/// <summary>
	/// Goal values read in Start, where 0 turns a goal off. conditie_cos is the number of baskets
	/// still to fill, and conditie_timp counts down seconds and is set to -1 to stop ceas.
	/// </summary>
	public int conditie_cos;

	public int conditie_scor;

	public int conditie_timp;

	public int conditie_weeds;

	public int conditie_miscari;

	public AudioClip sunet_level_failed;

	public GameObject Text_level_completed;

	public GameObject Text_level_failed;

	/// <summary>
	/// Once set, the next Update shows the failed panel and disables this component.
	/// </summary>
	public bool game_failed;

	/// <summary>
	/// Indexed by cell number row * c + column, as is locuri_weeds.
	/// </summary>
	private GameObject[] Particle_buruieni;

	public GameObject P_buruieni;

	public GameObject Scor;

	public GameObject Text_scor_completed;

	public UnityScript.Lang.Array weeds = new UnityScript.Lang.Array();

	private GameObject[] locuri_weeds;

	/// <summary>
	/// Weeds still on the board: weeds_ counts up to conditie_weeds, distruge counts down.
	/// </summary>
	public int ierburi;

	public virtual IEnumerator Start()
	{
		// SCENARIU is 1-based, so scenario 1 uses peisaje[0].
		Peisaj.renderer.material.mainTexture = peisaje[PlayerPrefs.GetInt("SCENARIU") - 1];
		if (PlayerPrefs.HasKey("BONUS"))
		{
			Scor_bonus.SetActive(true);
			Fruct_bonus.renderer.material.mainTexture = texturi[PlayerPrefs.GetInt("BONUS")];
			fruct_bonus = PlayerPrefs.GetInt("BONUS");
		}
		conditie_cos = PlayerPrefs.GetInt("COS");
		if (conditie_cos > 0)
		{
			Cos.SetActive(true);
			Rama.SetActive(true);
		}
		conditie_scor = PlayerPrefs.GetInt("SCOR");
		conditie_timp = PlayerPrefs.GetInt("TIMP");
		conditie_weeds = PlayerPrefs.GetInt("WEEDS");
		conditie_miscari = PlayerPrefs.GetInt("MISCARI");
		if (conditie_miscari > 0)
		{
			Miscari.SetActive(true);
			(Text_miscari.GetComponent(typeof(TextMesh)) as TextMesh).text = conditie_miscari.ToString();
			miscari = conditie_miscari;
		}
		if (conditie_timp > 0)
		{
			Timp.SetActive(true);
			StartCoroutine_Auto(ceas());
		}
		if (PlayerPrefs.GetInt("MUZICA") != 0)
		{
			Ambianta = GameObject.Find("Ambianta");
		}
		if (GameObject.Find("Admob"))
		{
			GameObject.Find("Admob").SendMessage("ShowBanner");
		}
		Fundal = GameObject.Find("Fundal");
		l = PlayerPrefs.GetInt("INALTIME");
		c = PlayerPrefs.GetInt("LATIME");
		// Pool side is the larger dimension minus one, e.g. 8 rows by 6 columns gives pools of 7
		// by 7 objects per kind.
		if (c > l)
		{
			s = c - 1;
		}
		else
		{
			s = l - 1;
		}
		fruct0 = new GameObject[s, s];
		fruct1 = new GameObject[s, s];
		fruct2 = new GameObject[s, s];
		fruct3 = new GameObject[s, s];
		mark = new int[l, c];
		matrice = new GameObject[l, c];
		// latura is a quarter of the world x at the viewport's right edge at depth 10; if that x
		// is 3, a cell is 0.75 units wide.
		Vector3 v = new Vector3(1f, 1f, 10f);
		latura = Camera.main.ViewportToWorldPoint(v).x / 4;
		fructe[0].transform.localScale = new Vector3(latura, latura, 1f);
		fructe[1].transform.localScale = new Vector3(latura, latura, 1f);
		fructe[2].transform.localScale = new Vector3(latura, latura, 1f);
		fructe[3].transform.localScale = new Vector3(latura, latura, 1f);
		fructe[4].transform.localScale = new Vector3(latura, latura, 1f);
		{
			Vector3 scale = Level_completed.transform.localScale;
			scale.y = 9 * latura;
			Level_completed.transform.localScale = scale;
		}
		{
			Vector3 scale = Level_completed.transform.localScale;
			scale.x = 7.5f * latura;
			Level_completed.transform.localScale = scale;
		}
		for (int i = 0; i < s; i += 1)
		{
			for (int j = 0; j < s; j += 1)
			{
				// Each kind is parked on its own side: kind 0 far right, kind 1 far below, kind 2
				// far left, kind 3 far above, matching the tests in ia_fruct and the spots
				// pune_inapoi restores.
				fruct0[i, j] = (Instantiate(fructe[0], new Vector3(20 + j * latura, i, 0f), Quaternion.identity) as GameObject);
				fruct1[i, j] = (Instantiate(fructe[1], new Vector3(j * latura, i - 20, 0f), Quaternion.identity) as GameObject);
				fruct2[i, j] = (Instantiate(fructe[2], new Vector3(j * latura - 20, i, 0f), Quaternion.identity) as GameObject);
				fruct3[i, j] = (Instantiate(fructe[3], new Vector3(j * latura, 20 + i, 0f), Quaternion.identity) as GameObject);
			}
		}
		p1 = new GameObject[l, c];
		p2 = new GameObject[l, c];
		m = new int[l, c];
		contor = new int[c];
		for (int i1 = 0; i1 < l; i1 += 1)
		{
			for (int j1 = 0; j1 < c; j1 += 1)
			{
				p1[i1, j1] = (Instantiate(Particle1, new Vector3(0f, 0f, -1f), Quaternion.identity) as GameObject);
				p2[i1, j1] = (Instantiate(Particle2, new Vector3(0f, 0f, -1f), Quaternion.identity) as GameObject);
			}
		}
		{
			Vector3 pos = Podea.transform.position;
			// Puts the floor at the board's bottom edge, e.g. 8 rows with latura 0.75 gives y =
			// -3.
			pos.y = (-l) / 2f * latura;
			Podea.transform.position = pos;
		}
		// Tiles the background texture once per cell.
		Fundal.renderer.material.mainTextureScale = new Vector2(c, l);
		{
			Vector3 scale = Fundal.transform.localScale;
			scale.x = c * latura;
			Fundal.transform.localScale = scale;
		}
		{
			Vector3 scale = Fundal.transform.localScale;
			scale.y = l * latura;
			Fundal.transform.localScale = scale;
		}
		Fundal.isStatic = true;
		// initial fills the board at once; yielding its bool only waits one frame before the
		// objective panel starts.
		yield return initial();
		StartCoroutine_Auto(obiective());
		// weeds_ reads piece positions from matrice, so it must follow initial.
		if (conditie_weeds > 0)
		{
			weeds_();
		}
	}

	public virtual void Awake()
	{
		// Kept so verifica_completat can reset the progress bar after each filled basket.
		complet_scale_initial = Completat.transform.localScale.x;
		complet_xinitial = Completat.transform.position.x;
	}

	public virtual void Update()
	{
		if (Input.GetMouseButtonDown(1))
		{
			// Right mouse button saves a screenshot at four times the screen size.
			Application.CaptureScreenshot("FruitRush.png", 4);
		}
		if (game_failed == true)
		{
			Level_failed.SetActive(true);
			Level_failed.renderer.material.SetColor("_Color", new Color(0.54901963f, 0.54901963f, 0.54901963f, 1f));
			if (PlayerPrefs.GetInt("SUNETE") != 0)
			{
				audio.PlayOneShot(sunet_level_failed);
			}
			((joc)GetComponent(typeof(joc))).enabled = false;
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (Ambianta != null)
			{
				Ambianta.audio.clip = ambianta_meniu;
				Ambianta.audio.Play();
			}
			if (GameObject.Find("Admob"))
			{
				GameObject.Find("Admob").SendMessage("HideBanner");
			}
			Application.LoadLevel(1);
		}
		// Zeroes upward velocity on every piece so collisions never push pieces up out of their
		// stacks.
		for (int i = 0; i < l; i += 1)
		{
			for (int j1 = 0; j1 < c; j1 += 1)
			{
				if (!(matrice[i, j1] == null))
				{
					if (matrice[i, j1].rigidbody.velocity.y > 0)
					{
						Vector3 velocity = matrice[i, j1].rigidbody.velocity;
						velocity.y = 0;
						matrice[i, j1].rigidbody.velocity = velocity;
					}
				}
			}
		}
		if (Input.GetMouseButtonDown(0))
		{
			// A new first piece can be picked only while no swap is moving and the board is idle.
			if (atins1 == null || atins2 == null)
			{
				if (gata == true)
				{
					ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					// The floor and the OK button are not pieces; a hit on OK slides the objective
					// panel away instead.
					if (Physics.Raycast(ray, out hit) && !(hit.collider.name == "Podea") && !(hit.collider.name == "OK") && hit.collider != null)
					{
						// Picking a different first piece returns the previous one to physics.
						if (atins1 != null && !(atins1 == hit.collider.gameObject))
						{
							atins1.rigidbody.isKinematic = false;
						}
						atins1 = hit.collider.gameObject;
						// Kinematic pieces ignore gravity, so the selected pair can be moved by
						// hand.
						atins1.rigidbody.isKinematic = true;
						t1 = hit.collider.gameObject.transform.position;
					}
					else if (hit.collider != null && hit.collider.name == "OK")
					{
						StartCoroutine_Auto(obiective_back());
					}
				}
			}
		}
		if (!(atins1 == null) && !(atins2 == null))
		{
			// Each piece heads for the other's start position at 5 units per second.
			atins1.transform.position = Vector3.MoveTowards(atins1.transform.position, t2, Time.deltaTime * 5);
			atins2.transform.position = Vector3.MoveTowards(atins2.transform.position, t1, Time.deltaTime * 5);
			if (atins1.transform.position == t2 && atins2.transform.position == t1)
			{
				if (nuebun == false)
				{
					// Piece names hold their cell number row * c + column, set by initial and
					// umple, so with c = 6 the name "14" is row 2, column 2.
					if (verifica(UnityScript.Lang.UnityBuiltins.parseInt(atins1.name) / c, UnityScript.Lang.UnityBuiltins.parseInt(atins1.name) % c, UnityScript.Lang.UnityBuiltins.parseInt(atins2.name) / c, UnityScript.Lang.UnityBuiltins.parseInt(atins2.name) % c) == true)
					{
						// The swap stands: pieces return to physics and gata stays false until
						// verifica2 finds no further lines.
						t1 = default(Vector3);
						t2 = default(Vector3);
						atins1.rigidbody.isKinematic = false;
						atins2.rigidbody.isKinematic = false;
						atins1 = null;
						atins2 = null;
						gata = false;
					}
					else
					{
						if (PlayerPrefs.GetInt("SUNETE") != 0)
						{
							audio.PlayOneShot(sunet_schimba_inapoi);
						}
						// No line formed, so the targets are swapped and the following frames move
						// the pieces back; nuebun marks this return trip.
						Vector3 aux = t1;
						t1 = t2;
						t2 = aux;
						nuebun = true;
					}
				}
				else if (atins1.transform.position == t2 && atins2.transform.position == t1)
				{
					t1 = default(Vector3);
					t2 = default(Vector3);
					atins1.rigidbody.isKinematic = false;
					atins2.rigidbody.isKinematic = false;
					atins1 = null;
					atins2 = null;
					nuebun = false;
				}
			}
		}
		if (Input.GetMouseButton(0))
		{
			if (atins2 == null)
			{
				if (gata == true)
				{
					ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					// The second piece is taken while dragging, only within 0.8 units of the
					// first: with latura 0.75 a side neighbour at 0.75 qualifies and a diagonal at
					// about 1.06 does not.
					if (Physics.Raycast(ray, out hit) && !(hit.collider.name == "Podea") && !(hit.collider == null) && !((hit.collider.gameObject) == atins1) && !(Vector3.Distance(t1, hit.collider.transform.position) > 0.8f))
					{
						if (PlayerPrefs.GetInt("SUNETE") != 0)
						{
							audio.PlayOneShot(sunet_schimba);
						}
						atins2 = hit.collider.gameObject;
						atins2.rigidbody.isKinematic = true;
						t2 = hit.collider.gameObject.transform.position;
					}
				}
			}
		}
	}

	/// <summary>
	/// Places a random piece in every cell, row by row from the bottom, never choosing a kind that
	/// would finish three in a row with the two cells below or the two cells to the left.
	/// </summary>
	public virtual bool initial()
	{
		Vector3 pos = default(Vector3);
		int nr = default(int);
		GameObject aux = null;
		int nume = 0;
		for (int i = 0; i < l; i += 1)
		{
			for (int j = 0; j < c; j += 1)
			{
				if (c % 2 != 0)
				{
					// Centres the board: with c = 6, column 0 sits at -2.5 * latura and column 5
					// at +2.5 * latura.
					pos = new Vector3(j * latura - (c / 2f - 0.5f) * latura, i * latura - (l / 2f - 0.5f) * latura, -1f);
				}
				else
				{
					pos = new Vector3(j * latura - (c / 2f - 0.5f) * latura, i * latura - (l / 2f - 0.5f) * latura, -1f);
				}
				// Only when two cells below exist, and they match, is their kind excluded; the
				// left pair works the same way in the next branches.
				if (i >= 2 && j <= 1)
				{
					nr = gen(m[i - 2, j] == m[i - 1, j], m[i - 1, j], false, m[i - 1, j], false, 1, false, 1);
				}
				else if (i >= 2 && j >= 2)
				{
					nr = gen(m[i - 2, j] == m[i - 1, j], m[i - 1, j], m[i, j - 2] == m[i, j - 1], m[i, j - 1], false, 1, false, 1);
				}
				else if (i <= 1 && j >= 2)
				{
					nr = gen(m[i, j - 2] == m[i, j - 1], m[i, j - 1], false, m[i, j - 1], false, 1, false, 1);
				}
				else
				{
					// Random.Range with int bounds excludes 4, giving a kind from 0 to 3.
					nr = UnityEngine.Random.Range(0, 4);
				}
				aux = ia_fruct(nr);
				aux.transform.position = pos;
				aux.rigidbody.useGravity = true;
				// The name records the cell number that Update decodes.
				aux.gameObject.name = nume.ToString();
				matrice[i, j] = aux;
				m[i, j] = nr;
				nume += 1;
				p1[i, j].transform.position = pos;
				p2[i, j].transform.position = pos;
			}
		}
		return true;
	}

	/// <summary>
	/// Takes up to four pairs of a flag and a kind, drops every kind whose flag is true from 0 to
	/// 3, and returns a random kind from what is left; gen(true, 2, true, 0, false, 1, false, 1)
	/// picks from 1 and 3. Excluding -1 removes nothing.
	/// </summary>
	public virtual int gen(bool nr0, int n0, bool nr1, int n1, bool nr2, int n2, bool nr3, int n3)
	{
		UnityScript.Lang.Array p1 = new UnityScript.Lang.Array();
		if (nr0 == true)
		{
			p1.Add(n0);
		}
		if (nr1 == true)
		{
			p1.Add(n1);
		}
		if (nr2 == true)
		{
			p1.Add(n2);
		}
		if (nr3 == true)
		{
			p1.Add(n3);
		}
		UnityScript.Lang.Array v = new UnityScript.Lang.Array();
		v.Add(0);
		v.Add(1);
		v.Add(2);
		v.Add(3);
		for (int i = 0; i < v.length; i += 1)
		{
			for (int j = 0; j < p1.length; j += 1)
			{
				if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(v[i], p1[j]))
				{
					v[i] = -1;
				}
			}
		}
		UnityScript.Lang.Array t1 = new UnityScript.Lang.Array();
		for (int i1 = 0; i1 < v.length; i1 += 1)
		{
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(v[i1], -1))
			{
				t1.Add(v[i1]);
			}
		}
		return Boo.Lang.Runtime.RuntimeServices.UnboxInt32(t1[UnityEngine.Random.Range(0, t1.length)]);
	}

	/// <summary>
	/// Swaps the kinds and objects of two cells, then scans the whole board for vertical and
	/// horizontal lines of three, marking every cell found in mark.
	/// </summary>
	public virtual bool verifica(int x1, int y1, int x2, int y2)
	{
		bool adevar = false;
		int aux = default(int);
		GameObject aux2 = null;
		string s1 = null;
		string s2 = null;
		aux = m[x1, y1];
		s1 = matrice[x1, y1].name;
		s2 = matrice[x2, y2].name;
		m[x1, y1] = m[x2, y2];
		m[x2, y2] = aux;
		aux2 = matrice[x1, y1];
		matrice[x1, y1] = matrice[x2, y2];
		// Names stay with the cells, not the objects, so each name keeps matching its cell number
		// after the swap.
		matrice[x1, y1].name = s1;
		matrice[x2, y2] = aux2;
		matrice[x2, y2].name = s2;
		for (int i = 0; i < l; i += 1)
		{
			for (int j2 = 0; j2 < c; j2 += 1)
			{
				// Each window of three is tested, so a line of four marks two overlapping windows,
				// each cell still set to 1.
				if (i >= 2 && m[i - 2, j2] == m[i - 1, j2] && m[i - 1, j2] == m[i, j2])
				{
					adevar = true;
					mark[i - 2, j2] = mark[i - 1, j2] = mark[i, j2] = 1;
				}
				if (j2 >= 2 && m[i, j2 - 2] == m[i, j2 - 1] && m[i, j2 - 1] == m[i, j2])
				{
					adevar = true;
					mark[i, j2 - 2] = mark[i, j2 - 1] = mark[i, j2] = 1;
				}
			}
		}
		// No line: the swap is undone in both grids, names included, and false sends the pieces
		// back in Update.
		if (!adevar)
		{
			aux = m[x1, y1];
			m[x1, y1] = m[x2, y2];
			m[x2, y2] = aux;
			aux2 = matrice[x1, y1];
			s1 = matrice[x1, y1].name;
			s2 = matrice[x2, y2].name;
			matrice[x1, y1] = matrice[x2, y2];
			matrice[x1, y1].name = s1;
			matrice[x2, y2] = aux2;
			matrice[x2, y2].name = s2;
		}
		else
		{
			if (PlayerPrefs.GetInt("SUNETE") != 0)
			{
				audio.PlayOneShot(sunet_splash);
			}
			if (conditie_miscari > 0)
			{
				// A move is spent only on a swap that clears something.
				miscari -= 1;
				(Text_miscari.GetComponent(typeof(TextMesh)) as TextMesh).text = miscari.ToString();
			}
			StartCoroutine_Auto(distruge());
		}
		return adevar;
	}

	/// <summary>
	/// Rescans the board after pieces have fallen; a new line starts another distruge round, and
	/// none reopens input through gata.
	/// </summary>
	public virtual void verifica2()
	{
		bool adevar2 = false;
		for (int i = 0; i < l; i += 1)
		{
			for (int j2 = 0; j2 < c; j2 += 1)
			{
				if (i >= 2 && m[i - 2, j2] == m[i - 1, j2] && m[i - 1, j2] == m[i, j2])
				{
					adevar2 = true;
					mark[i - 2, j2] = mark[i - 1, j2] = mark[i, j2] = 1;
				}
				if (j2 >= 2 && m[i, j2 - 2] == m[i, j2 - 1] && m[i, j2 - 1] == m[i, j2])
				{
					adevar2 = true;
					mark[i, j2 - 2] = mark[i, j2 - 1] = mark[i, j2] = 1;
				}
			}
		}
		if (adevar2)
		{
			if (PlayerPrefs.GetInt("SUNETE") != 0)
			{
				audio.PlayOneShot(sunet_splash2);
			}
			gata = false;
			StartCoroutine_Auto(distruge());
		}
		else
		{
			gata = true;
		}
	}

	/// <summary>
	/// Clears each marked cell: plays its particles, returns the piece to its pool, counts and
	/// scores it and removes any weed there, then checks goals and, if the level goes on, lets
	/// pieces fall and refills the board.
	/// </summary>
	public virtual IEnumerator distruge()
	{
		for (int i = 0; i < l; i += 1)
		{
			for (int j2 = 0; j2 < c; j2 += 1)
			{
				if (mark[i, j2] == 1)
				{
					p1[i, j2].SetActive(true);
					p2[i, j2].SetActive(true);
					p1[i, j2].particleSystem.Play();
					p2[i, j2].particleSystem.Play();
					StartCoroutine_Auto(inactiv(p1[i, j2]));
					StartCoroutine_Auto(inactiv(p2[i, j2]));
					matrice[i, j2].rigidbody.useGravity = false;
					// pune_inapoi returns an int, so each cleared piece costs one frame.
					yield return pune_inapoi(m[i, j2], matrice[i, j2]);
					matrice[i, j2] = null;
					// The kind is read for counting and the bonus before it is set to -1.
					preferat[m[i, j2]] += 1;
					if (m[i, j2] == fruct_bonus)
					{
						// A bonus piece is worth 60 in total, so a line of three bonus pieces adds
						// 180.
						scor += 40;
					}
					m[i, j2] = -1;
					scor += 20;
					if (conditie_weeds > 0 && !(locuri_weeds[i * c + j2] == null))
					{
						Destroy(locuri_weeds[i * c + j2]);
						locuri_weeds[i * c + j2] = null;
						Particle_buruieni[i * c + j2].particleSystem.Play();
						Destroy(Particle_buruieni[i * c + j2], 2f);
						if (PlayerPrefs.GetInt("SUNETE") != 0)
						{
							audio.PlayOneShot(weed_cut);
						}
						ierburi -= 1;
					}
				}
			}
		}
		(Text_scor.GetComponent(typeof(TextMesh)) as TextMesh).text = scor.ToString();
		// Goals are checked once per run, so the basket gains one step per clearing however many
		// pieces went.
		if (!verifica_completat() && game_failed == false)
		{
			mark = new int[l, c];
			yield return refill();
			yield return umple();
			// The delay gives new and shifted pieces time to fall before the next scan.
			Invoke("verifica2", 0.75f);
		}
	}

	/// <summary>
	/// Moves empty cells to the top of each column in both grids, leaving the objects where they
	/// are for gravity to drop. Column bottom to top [A, -1, B, C] becomes [A, B, -1, C] and then
	/// [A, B, C, -1].
	/// </summary>
	public virtual int refill()
	{
		for (int i = 0; i < l - 1; i += 1)
		{
			for (int j2 = 0; j2 < c; j2 += 1)
			{
				// The top row is never tested as the empty cell, having nothing above it.
				if (m[i, j2] == -1 && m[i + 1, j2] != -1)
				{
					for (int k = i; k < l - 1; k += 1)
					{
						int aux = m[k, j2];
						m[k, j2] = m[k + 1, j2];
						m[k + 1, j2] = aux;
						GameObject aux2 = matrice[k, j2];
						matrice[k, j2] = matrice[k + 1, j2];
						matrice[k + 1, j2] = aux2;
					}
					// Restarts the scan from row 0 after each shift: i becomes 0 after the
					// increment and j2 = c ends the inner loop.
					i = -1;
					j2 = c;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// Puts a pooled piece in each null cell, stacked above the board in its column, choosing a
	/// kind with gen so it does not finish three with the two cells below, the two on either side,
	/// or the cells just left and right.
	/// </summary>
	public virtual int umple()
	{
		Vector3 pos = default(Vector3);
		int nr = default(int);
		int nume = 0;
		contor = new int[8];
		for (int i = 0; i < l; i += 1)
		{
			for (int j2 = 0; j2 < c; j2 += 1)
			{
				if (matrice[i, j2] == null)
				{
					// New pieces start above the top edge: with 8 rows, a column's first new piece
					// starts at y = 4 * latura and the next at 5 * latura.
					pos = new Vector3(j2 * latura - (c / 2f - 0.5f) * latura, (l / 2f + contor[j2]) * latura, -1f);
					contor[j2] += 1;
					if (i == 0)
					{
						if (j2 == 0)
						{
							// Cells to the right may still be -1 here; two such cells match, but
							// excluding -1 removes no kind.
							nr = gen(false, 1, m[i, j2 + 1] == m[i, j2 + 2], m[i, j2 + 1], false, 1, false, 1);
						}
						if (j2 == 1)
						{
							nr = gen(false, 1, m[i, j2 - 1] == m[i, j2 + 1], m[i, j2 + 1], m[i, j2 + 1] == m[i, j2 + 2], m[i, j2 + 1], false, 1);
						}
						if (j2 > 1 && j2 < c - 2)
						{
							nr = gen(false, 1, m[i, j2 - 1] == m[i, j2 + 1], m[i, j2 + 1], m[i, j2 + 1] == m[i, j2 + 2], m[i, j2 + 1], m[i, j2 - 2] == m[i, j2 - 1], m[i, j2 - 1]);
						}
						if (j2 == c - 2)
						{
							nr = gen(false, 1, m[i, j2 - 1] == m[i, j2 + 1], m[i, j2 + 1], false, 1, m[i, j2 - 2] == m[i, j2 - 1], m[i, j2 - 1]);
						}
						if (j2 == c - 1)
						{
							nr = gen(false, 1, false, 1, false, 1, m[i, j2 - 2] == m[i, j2 - 1], m[i, j2 - 1]);
						}
					}
					else if (i == 1)
					{
						if (j2 == 0)
						{
							nr = gen(false, 1, m[i, j2 + 1] == m[i, j2 + 2], m[i, j2 + 1], false, 1, false, 1);
						}
						if (j2 == 1)
						{
							nr = gen(false, 1, m[i, j2 - 1] == m[i, j2 + 1], m[i, j2 + 1], m[i, j2 + 1] == m[i, j2 + 2], m[i, j2 + 1], false, 1);
						}
						if (j2 > 1 && j2 < c - 2)
						{
							nr = gen(false, 1, m[i, j2 - 1] == m[i, j2 + 1], m[i, j2 + 1], m[i, j2 + 1] == m[i, j2 + 2], m[i, j2 + 1], m[i, j2 - 2] == m[i, j2 - 1], m[i, j2 - 1]);
						}
						if (j2 == c - 2)
						{
							nr = gen(false, 1, m[i, j2 - 1] == m[i, j2 + 1], m[i, j2 + 1], false, 1, m[i, j2 - 2] == m[i, j2 - 1], m[i, j2 - 1]);
						}
						if (j2 == c - 1)
						{
							nr = gen(false, 1, false, 1, false, 1, m[i, j2 - 2] == m[i, j2 - 1], m[i, j2 - 1]);
						}
					}
					else if (i >= 2)
					{
						if (j2 == 0)
						{
							nr = gen(m[i - 2, j2] == m[i - 1, j2], m[i - 1, j2], m[i, j2 + 1] == m[i, j2 + 2], m[i, j2 + 1], false, 1, false, 1);
						}
						if (j2 == 1)
						{
							nr = gen(m[i - 2, j2] == m[i - 1, j2], m[i - 1, j2], m[i, j2 - 1] == m[i, j2 + 1], m[i, j2 + 1], m[i, j2 + 1] == m[i, j2 + 2], m[i, j2 + 1], false, 1);
						}
						if (j2 > 1 && j2 < c - 2)
						{
							nr = gen(m[i - 2, j2] == m[i - 1, j2], m[i - 1, j2], m[i, j2 - 1] == m[i, j2 + 1], m[i, j2 + 1], m[i, j2 + 1] == m[i, j2 + 2], m[i, j2 + 1], m[i, j2 - 2] == m[i, j2 - 1], m[i, j2 - 1]);
						}
						if (j2 == c - 2)
						{
							nr = gen(m[i - 2, j2] == m[i - 1, j2], m[i - 1, j2], m[i, j2 - 1] == m[i, j2 + 1], m[i, j2 + 1], false, 1, m[i, j2 - 2] == m[i, j2 - 1], m[i, j2 - 1]);
						}
						if (j2 == c - 1)
						{
							nr = gen(m[i - 2, j2] == m[i - 1, j2], m[i - 1, j2], false, 1, false, 1, m[i, j2 - 2] == m[i, j2 - 1], m[i, j2 - 1]);
						}
					}
					matrice[i, j2] = ia_fruct(nr);
					matrice[i, j2].transform.position = pos;
					matrice[i, j2].rigidbody.useGravity = true;
					m[i, j2] = nr;
				}
				// Every cell is renamed, because refill moved objects between cells without
				// renaming them.
				matrice[i, j2].name = nume.ToString();
				nume += 1;
			}
		}
		return 0;
	}

	/// <summary>
	/// Returns the first parked object of kind nr and activates it, or null if none of that kind is
	/// parked; any nr above 2 draws from pool 3.
	/// </summary>
	public virtual GameObject ia_fruct(int nr)
	{
		if (nr == 0)
		{
			for (int i = 0; i < s; i += 1)
			{
				for (int j = 0; j < s; j += 1)
				{
					if (fruct0[i, j].transform.position.x > 6)
					{
						fruct0[i, j].SetActive(true);
						return fruct0[i, j];
					}
				}
			}
		}
		else if (nr == 1)
		{
			for (int i = 0; i < s; i += 1)
			{
				for (int j = 0; j < s; j += 1)
				{
					if (fruct1[i, j].transform.position.y <= -6)
					{
						fruct1[i, j].SetActive(true);
						return fruct1[i, j];
					}
				}
			}
		}
		else if (nr == 2)
		{
			for (int i = 0; i < s; i += 1)
			{
				for (int j = 0; j < s; j += 1)
				{
					if (fruct2[i, j].transform.position.x <= -6)
					{
						fruct2[i, j].SetActive(true);
						return fruct2[i, j];
					}
				}
			}
		}
		else
		{
			for (int i = 0; i < s; i += 1)
			{
				for (int j = 0; j < s; j += 1)
				{
					if (fruct3[i, j].transform.position.y >= 6)
					{
						fruct3[i, j].SetActive(true);
						return fruct3[i, j];
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Finds fr in the pool of kind nr, moves it back to its parking spot behind the board at z = 1
	/// and deactivates it. The int result lets distruge yield it for one frame.
	/// </summary>
	public virtual int pune_inapoi(int nr, GameObject fr)
	{
		if (nr == 0)
		{
			for (int i = 0; i < s; i += 1)
			{
				for (int j = 0; j < s; j += 1)
				{
					if (fruct0[i, j].Equals(fr))
					{
						fruct0[i, j].transform.position = new Vector3(20 + j * latura, i, 1f);
						fruct0[i, j].SetActive(false);
					}
				}
			}
		}
		else if (nr == 1)
		{
			for (int i = 0; i < s; i += 1)
			{
				for (int j = 0; j < s; j += 1)
				{
					if (fruct1[i, j].Equals(fr))
					{
						fruct1[i, j].transform.position = new Vector3(j * latura, i - 20, 1f);
						fruct1[i, j].SetActive(false);
					}
				}
			}
		}
		else if (nr == 2)
		{
			for (int i = 0; i < s; i += 1)
			{
				for (int j = 0; j < s; j += 1)
				{
					if (fruct2[i, j].Equals(fr))
					{
						fruct2[i, j].transform.position = new Vector3(j * latura - 20, i, 1f);
						fruct2[i, j].SetActive(false);
					}
				}
			}
		}
		else
		{
			for (int i = 0; i < s; i += 1)
			{
				for (int j = 0; j < s; j += 1)
				{
					if (fruct3[i, j].Equals(fr))
					{
						fruct3[i, j].transform.position = new Vector3(j * latura, 20 + i, 1f);
						fruct3[i, j].SetActive(false);
					}
				}
			}
		}
		return 1;
	}

	/// <summary>
	/// Moves the basket right 0.05 units a step to x = 5, swaps it to the empty texture, then moves
	/// it back to its start.
	/// </summary>
	public virtual IEnumerator cos_plin()
	{
		Cos.renderer.material.SetTexture("_MainTex", img_cos_plin);
		float cosx = Cos.transform.position.x;
		bool sem = true;
		for (; ; )
		{
			if (sem)
			{
				if (Cos.transform.position.x >= 5)
				{
					sem = false;
					Cos.renderer.material.SetTexture("_MainTex", img_cos_gol);
				}
				else
				{
					Cos.transform.position = Vector3.MoveTowards(Cos.transform.position, new Vector3(10f, Cos.transform.position.y, -1f), 0.05f);
				}
			}
			else if (Cos.transform.position.x <= cosx)
			{
				Cos.isStatic = true;
				break;
			}
			else
			{
				Cos.transform.position = Vector3.MoveTowards(Cos.transform.position, new Vector3(cosx, Cos.transform.position.y, -1f), 0.05f);
			}
			yield return new WaitForSeconds(0.01f);
		}
	}

	public virtual IEnumerator inactiv(GameObject obj)
	{
		// Hides a cell's particle object half a second after it starts playing.
		yield return new WaitForSeconds(0.5f);
		obj.SetActive(false);
	}

	/// <summary>
	/// Hides the board, keeps the best score and shows the completed panel, then disables this
	/// component.
	/// </summary>
	public virtual IEnumerator game_complete()
	{
		yield return clear();
		// Key is built from scenario and level, e.g. scenario 2, level 5 gives "S2N5SCOR"; a
		// missing key reads 0, so any positive score is saved.
		if (PlayerPrefs.GetInt("S" + PlayerPrefs.GetInt("SCENARIU") + "N" + PlayerPrefs.GetInt("NIVEL") + "SCOR") < scor)
		{
			PlayerPrefs.SetInt("S" + PlayerPrefs.GetInt("SCENARIU") + "N" + PlayerPrefs.GetInt("NIVEL") + "SCOR", scor);
			PlayerPrefs.Save();
		}
		Level_completed.SetActive(true);
		Level_completed.renderer.material.SetColor("_Color", new Color(0.54901963f, 0.54901963f, 0.54901963f, 1f));
		(Text_scor_completed.GetComponent(typeof(TextMesh)) as TextMesh).text = "Score: " + scor.ToString();
		(Text_best_score.GetComponent(typeof(TextMesh)) as TextMesh).text = "Your best: " + PlayerPrefs.GetInt("S" + PlayerPrefs.GetInt("SCENARIU") + "N" + PlayerPrefs.GetInt("NIVEL") + "SCOR");
		Fruct_preferat.renderer.material.mainTexture = texturi[fruct_preferat()];
		// Start of the next level reads BONUS into fruct_bonus, so the most cleared kind here
		// becomes the bonus kind there.
		PlayerPrefs.SetInt("BONUS", fruct_preferat());
		if (Ambianta != null)
		{
			Ambianta.audio.clip = sunet_game_completed;
			Ambianta.audio.Play();
		}
		PlayerPrefs.Save();
		((joc)GetComponent(typeof(joc))).enabled = false;
	}

	/// <summary>
	/// Index of the largest count; ties go to the lower index because of the strict comparison, so
	/// [5, 7, 7, 2] gives 1.
	/// </summary>
	public virtual int fruct_preferat()
	{
		int maxim = preferat[0];
		int nm = 0;
		for (int i = 1; i < preferat.Length; i += 1)
		{
			if (maxim < preferat[i])
			{
				maxim = preferat[i];
				nm = i;
			}
		}
		return nm;
	}

	/// <summary>
	/// Sizes the objective panel to 8 by 4 cells and slides it right 0.5 units a step until x
	/// reaches 0.
	/// </summary>
	public virtual IEnumerator obiective()
	{
		{
			Vector3 scale = Obiectiv.transform.localScale;
			scale.x = 8 * latura;
			Obiectiv.transform.localScale = scale;
		}
		{
			Vector3 scale = Obiectiv.transform.localScale;
			scale.y = 4 * latura;
			Obiectiv.transform.localScale = scale;
		}
		Obiectiv.renderer.material.SetColor("_Color", new Color(0.54901963f, 0.54901963f, 0.54901963f, 1f));
		(Text_obiectiv.GetComponent(typeof(TextMesh)) as TextMesh).text = PlayerPrefs.GetString("OBIECTIV");
		if (PlayerPrefs.GetInt("SUNETE") != 0)
		{
			audio.PlayOneShot(sunet_schimba);
		}
		for (; ; )
		{
			yield return new WaitForSeconds(0.01f);
			if (Obiectiv.transform.position.x >= 0)
			{
				break;
			}
			else
			{
				Vector3 pos = Obiectiv.transform.position;
				pos.x += 0.5f;
				Obiectiv.transform.position = pos;
			}
		}
	}

	/// <summary>
	/// Slides the panel left 0.5 units a step and destroys it once x is -7 or less.
	/// </summary>
	public virtual IEnumerator obiective_back()
	{
		if (PlayerPrefs.GetInt("SUNETE") != 0)
		{
			audio.PlayOneShot(sunet_schimba_inapoi);
		}
		for (; ; )
		{
			yield return new WaitForSeconds(0.01f);
			Vector3 pos = Obiectiv.transform.position;
			pos.x -= 0.5f;
			Obiectiv.transform.position = pos;
			if (Obiectiv.transform.position.x <= -7)
			{
				Destroy(Obiectiv);
				break;
			}
		}
	}

	/// <summary>
	/// Updates basket progress and decides after each distruge run whether the level is passed or
	/// failed. Goals are tested in order and a later one overwrites the result, so the weed goal
	/// decides whenever it is set.
	/// </summary>
	public virtual bool verifica_completat()
	{
		bool poti_sa_trec = false;
		if (conditie_cos > 0)
		{
			Vector3 scale = Completat.transform.localScale;
			// The bar grows 0.045 in scale and 0.09 in x per step, so 22 steps add 0.99 and 1.98.
			scale.x += 0.045f;
			Completat.transform.localScale = scale;
			Vector3 pos = Completat.transform.position;
			pos.x += 0.09f;
			Completat.transform.position = pos;
			if (puncte < 22)
			{
				puncte += 1;
			}
			// Filling the last basket passes the level.
			if (puncte == 22 && conditie_cos == 1)
			{
				conditie_cos -= 1;
				animatie_cos_plin.Play();
				if (PlayerPrefs.GetInt("SUNETE") == 1)
				{
					audio.PlayOneShot(sunet_cos_plin);
				}
				puncte = 0;
				Cos.renderer.material.SetTexture("_MainTex", img_cos_plin);
				poti_sa_trec = true;
				(Text_level_completed.renderer.GetComponent(typeof(TextMesh)) as TextMesh).text = "You filled\nup the basket!";
			}
			else if (puncte == 22)
			{
				if (PlayerPrefs.GetInt("SUNETE") != 0)
				{
					audio.PlayOneShot(sunet_cos_plin);
				}
				StartCoroutine_Auto(cos_plin());
				puncte = 0;
				poti_sa_trec = false;
				conditie_cos -= 1;
				{
					Vector3 resetScale = Completat.transform.localScale;
					resetScale.x = complet_scale_initial;
					Completat.transform.localScale = resetScale;
				}
				{
					Vector3 resetPos = Completat.transform.position;
					resetPos.x = complet_xinitial;
					Completat.transform.position = resetPos;
				}
			}
		}
		if (conditie_scor > 0)
		{
			// With a basket goal, the score is only checked once all baskets are filled, and
			// falling short fails the level.
			if (PlayerPrefs.GetInt("COS") > 0 && conditie_cos == 0)
			{
				if (scor < conditie_scor)
				{
					(Text_level_failed.renderer.GetComponent(typeof(TextMesh)) as TextMesh).text = "You didn't reach\n" + conditie_scor.ToString() + " score!";
					animatie_cos_plin.Stop();
					poti_sa_trec = false;
					clear();
					game_failed = true;
				}
			}
			else if (scor >= conditie_scor && conditie_cos == 0)
			{
				(Text_level_completed.renderer.GetComponent(typeof(TextMesh)) as TextMesh).text = "You achieved\nthe score!";
				poti_sa_trec = true;
			}
			else
			{
				poti_sa_trec = false;
			}
		}
		if (conditie_weeds > 0)
		{
			if (ierburi == 0)
			{
				(Text_level_completed.renderer.GetComponent(typeof(TextMesh)) as TextMesh).text = "You got rid\nof all the weeds!";
				poti_sa_trec = true;
			}
			else
			{
				poti_sa_trec = false;
			}
		}
		// Running out of moves fails only if this move did not already pass the level.
		if (conditie_miscari > 0 && miscari == 0 && poti_sa_trec == false)
		{
			poti_sa_trec = false;
			clear();
			game_failed = true;
			(Text_level_failed.renderer.GetComponent(typeof(TextMesh)) as TextMesh).text = "You ran out\nof moves...";
		}
		if (poti_sa_trec == true)
		{
			StartCoroutine_Auto(game_complete());
			// Setting -1 makes ceas stop without failing.
			conditie_timp = -1;
		}
		return poti_sa_trec;
	}

	/// <summary>
	/// Counts conditie_timp down once a second; from 60 it shows 59 at once and fails about 60
	/// seconds later, after showing 0.
	/// </summary>
	public virtual IEnumerator ceas()
	{
		for (; ; )
		{
			if (conditie_timp == -1)
			{
				break;
			}
			if (conditie_timp > 0)
			{
				conditie_timp -= 1;
				(Text_timp.renderer.GetComponent(typeof(TextMesh)) as TextMesh).text = conditie_timp.ToString();
			}
			else
			{
				clear();
				game_failed = true;
				(Text_level_failed.renderer.GetComponent(typeof(TextMesh)) as TextMesh).text = "Time\nexpired...";
				break;
			}
			yield return new WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// Hides the board, its weeds and the HUD, stops the timer and lowers the floor; the bool
	/// result lets game_complete yield it.
	/// </summary>
	public virtual bool clear()
	{
		if (conditie_weeds > 0)
		{
			for (int i = 0; i < locuri_weeds.Length; i += 1)
			{
				if (!(locuri_weeds[i] == null))
				{
					locuri_weeds[i].SetActive(false);
				}
			}
		}
		Miscari.SetActive(false);
		Scor.SetActive(false);
		conditie_timp = -1;
		Timp.SetActive(false);
		Vector3 podeaPos = Podea.transform.position;
		podeaPos.y = -4 * latura;
		Podea.transform.position = podeaPos;
		for (int i = 0; i < l; i += 1)
		{
			for (int k = 0; k < c; k += 1)
			{
				if (!(matrice[i, k] == null))
				{
					matrice[i, k].SetActive(false);
				}
			}
		}
		Fundal.SetActive(false);
		return true;
	}

	/// <summary>
	/// Picks conditie_weeds distinct random cells without repeats by removing each chosen cell
	/// number from lista, and places a weed overlay and its particles just in front of that cell's
	/// piece.
	/// </summary>
	public virtual void weeds_()
	{
		int i = default(int);
		int j2 = default(int);
		int idx = default(int);
		int poz = default(int);
		Particle_buruieni = new GameObject[l * c];
		locuri_weeds = new GameObject[l * c];
		UnityScript.Lang.Array lista = new UnityScript.Lang.Array();
		for (i = 0; i < l; i += 1)
		{
			for (j2 = 0; j2 < c; j2 += 1)
			{
				weeds.Add(0);
				lista.Add(i * c + j2);
				locuri_weeds[i * c + j2] = null;
				Particle_buruieni[i * c + j2] = null;
			}
		}
		// ierburi starts at 0 here and counts up to the goal.
		while (ierburi != conditie_weeds)
		{
			idx = UnityEngine.Random.Range(0, lista.length);
			poz = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(lista[idx]);
			locuri_weeds[poz] = (Instantiate(fructe[4], new Vector3(matrice[poz / c, poz % c].transform.position.x, matrice[poz / c, poz % c].transform.position.y, matrice[poz / c, poz % c].transform.position.z - 0.1f), Quaternion.identity) as GameObject);
			Particle_buruieni[poz] = (Instantiate(P_buruieni, new Vector3(matrice[poz / c, poz % c].transform.position.x, matrice[poz / c, poz % c].transform.position.y, matrice[poz / c, poz % c].transform.position.z - 0.1f), Quaternion.identity) as GameObject);
			weeds[poz] = 1;
			lista.RemoveAt(idx);
			ierburi += 1;
		}
	}

	/// <summary>
	/// Prints each cell's kind and object row by row.
	/// </summary>
	public virtual void afisare()
	{
		for (int i = 0; i < l; i += 1)
		{
			for (int j2 = 0; j2 < c; j2 += 1)
			{
				print(m[i, j2] + " " + matrice[i, j2]);
			}
			print("\n");
		}
	}
}
