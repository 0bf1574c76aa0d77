/*
 * Tracks the player's life in a run: a gentle idle bob before the start, then trigger contacts
 * that kill, bounce, collect coins or grant bonuses. Most run state lives on the GameTools.GameT
 * singleton (isStart, scorefl, panels, audio), which this class reads and writes directly. The
 * "Die" branch either runs the death sequence, which ends with DiePan opening the death panel, or,
 * when shielded, bounces the body and spends the shield through ShieldEnd. Bonus pickups set a
 * local flag and add an icon to GameT.BonusPanel; picking up a bonus that is already active resets
 * that icon's BonusScr fill to 1 instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{
	/// <summary>
	/// Cached Transform set in Start and moved by the idle bob in Update.
	/// </summary>
	private Transform position;
	public Rigidbody2D rb;
	public bool die;
	/// <summary>
	/// Static handle to this component, assigned in Start; with several Player objects, the last
	/// one to run Start wins.
	/// </summary>
	public static Player dieSt;
	/// <summary>
	/// Active-bonus flags. Start resets all of them; death resets every one except shield, and only
	/// ShieldEnd clears shield.
	/// </summary>
	public bool shield, revers, ochkistop, rain, x;

	public string locationName;

	private void Start()
	{

		// One-time unlock: once 20 or more deaths are stored and "Clunky" still reads "close", it
		// flips to "open" and a notification shows. Later starts skip this because the key no
		// longer reads "close".
		if (PlayerPrefs.GetString("Clunky") == "close" && PlayerPrefs.GetInt("Die") >= 20)
		{
			PlayerPrefs.SetString("Clunky", "open");
			GameTools.GameT.setNotification("Clunky");
		}
		shield = false;
		revers = false;
		ochkistop = false;
		rain = false;
		x = false;
		position = GetComponent<Transform>();
		rb = GetComponent<Rigidbody2D>();
		die = false;
		dieSt = GetComponent<Player>();
	}
	private void Update()
	{
		// Before the run starts, and while alive, the player bobs at x 0, z -4.42.
		// PingPong(Time.time / 2, 0.2) rises from 0 to 0.2 as time goes from 0 to 0.4 s and
		// returns to 0 by 0.8 s; at 0.2 s it gives 0.1.
		if (!GameTools.GameT.isStart && !die)
		{
			position.position = new Vector3(0, Mathf.PingPong(Time.time / 2, 0.2f), -4.42f);
		}
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		
		// A "BG"-tagged trigger records its object name as the current location.
		if (collision.gameObject.tag == "BG")
		{
			locationName = collision.gameObject.name;
		}
		

		// The die flag makes later lethal contacts do nothing, so the death sequence runs once per
		// life.
		if (collision.gameObject.tag == "Die" && !die)
		{
			
			if (!shield)
			{
				#region die
				// A Static body stops all physics movement. The stored death count incremented
				// here is what the unlock check in Start reads.
				rb.bodyType = RigidbodyType2D.Static;
				gameObject.GetComponent<Animation>().Play();
				PlayerPrefs.SetInt("Die", PlayerPrefs.GetInt("Die") + 1);
				die = true;
				revers = false;
				ochkistop = false;
				rain = false;
				x = false;
				GameTools.GameT.isStart = false;
				GameTools.GameT.comone = false;
				// The best score is replaced only when the run's score is strictly higher. In that
				// case die-panel children 0 to 2 are shown and Hashtag gets the score.
				if (PlayerPrefs.GetInt("BestScore") < GameTools.GameT.scorefl)
				{
					PlayerPrefs.SetInt("BestScore", GameTools.GameT.scorefl);
					GameTools.GameT.DiePanel.transform.GetChild(0).gameObject.SetActive(true);
					GameTools.GameT.Hashtag.text = "#StriveUpSc " + GameTools.GameT.scorefl;
					GameTools.GameT.DiePanel.transform.GetChild(1).gameObject.SetActive(true);
					GameTools.GameT.DiePanel.transform.GetChild(2).gameObject.SetActive(true);
				}
				// Both coroutines start in the same frame; the panel itself appears 0.8 s later.
				StartCoroutine(Part());
				StartCoroutine(DiePan());
				#endregion
			}
			else
			{
				// Shielded hit: velocity is zeroed first, so the impulse alone sets the rebound.
				if (collision.gameObject.name == "DiePanelL")
				{
					rb.velocity = Vector2.zero;
					// Both branches push away from the left panel in world space. When the body is
					// flipped 180° about Y, the quaternion's y is nonzero and transform.right
					// points left, so negating it still pushes right.
					if (gameObject.transform.rotation.y == 0)
					{
						rb.AddForce(transform.up * 8 + transform.right * 3, ForceMode2D.Impulse);
					}
					else
					{
						rb.AddForce(transform.up * 8 + -transform.right * 3, ForceMode2D.Impulse);
					}
				}
				else if (collision.gameObject.name == "DiePanelR")
				{
					rb.velocity = Vector2.zero;
					if(gameObject.transform.rotation.y == 0)
					{
						rb.AddForce(transform.up * 8 + -transform.right * 3, ForceMode2D.Impulse);
					}
					else
					{
						rb.AddForce(transform.up * 8 + transform.right * 3, ForceMode2D.Impulse);
					}
				}
				else if (collision.gameObject.name == "DieTop")
				{
					// A top hit pushes down with impulse 4, and a bottom hit pushes up with 8.
					rb.velocity = Vector2.zero;
					rb.AddForce(-transform.up * 4, ForceMode2D.Impulse);
				}
				else if (collision.gameObject.name == "DieBottom")
				{
					rb.velocity = Vector2.zero;
					rb.AddForce(transform.up * 8, ForceMode2D.Impulse);
				}
				// Every shielded hit on a "Die" object spends the shield, including one whose name
				// matches none of the four cases and so gets no impulse.
				ShieldEnd();
			}
		}

		if (collision.gameObject.tag == "Coin" && !die)
		{
			GameTools.GameT.StartAudio(1);
			// Retagging to "Uncoin" stops this branch from counting the same coin again. The coin
			// stays in the scene but turns fully transparent and shows its child 0.
			collision.gameObject.tag = "Uncoin";
			PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 1);
			GameTools.GameT.Coins.text = PlayerPrefs.GetInt("Coins").ToString();
			GameTools.GameT.Coins.gameObject.SetActive(true);
			GameTools.GameT.Coin.SetActive(true);
			// The coin counter and icon are hidden again 1.5 s later by Hidden.
			StartCoroutine(Hidden());
			collision.gameObject.GetComponent<SpriteRenderer>().color = new Color(collision.gameObject.GetComponent<SpriteRenderer>().color.r, collision.gameObject.GetComponent<SpriteRenderer>().color.g, collision.gameObject.GetComponent<SpriteRenderer>().color.b, 0);
			collision.gameObject.transform.GetChild(0).gameObject.SetActive(true);
		}

		if (collision.gameObject.tag == "Shield" && !die)
		{
			// For the "The cooler Johnny" character, shield, rain and x pickups are destroyed with
			// no effect, while revers and ochkistop still apply.
			if(PlayerPrefs.GetString("SelPers") != "The cooler Johnny")
			{
				// Without a shield, activation is handed to GameT.Shield(false). With one already
				// active, only the matching "shield" icon is refilled.
				if (!shield)
				{
					GameTools.GameT.Shield(false);
				}
				else
				{
					for (int i = 0; i < GameTools.GameT.BonusPanel.transform.childCount; i++)
					{
						if (GameTools.GameT.BonusPanel.transform.GetChild(i).gameObject.name == "shield")
						{
							GameTools.GameT.BonusPanel.transform.GetChild(i).gameObject.GetComponent<BonusScr>().fill = 1;
						}

					}
				}
			}	
			Destroy(collision.gameObject);
		}

		if (collision.gameObject.tag == "Revers" && !die)
		{
			// Same pattern for each bonus below: the first pickup adds its icon through BonusP and
			// sets the flag. A repeat pickup sets fill to 1 on every BonusPanel child named after
			// the bonus.
			if (!revers)
			{
				GameTools.GameT.BonusP("revers");
				revers = true;
			}
			else
			{
				for (int i = 0; i < GameTools.GameT.BonusPanel.transform.childCount; i++)
				{
					if (GameTools.GameT.BonusPanel.transform.GetChild(i).gameObject.name == "revers")
					{
						GameTools.GameT.BonusPanel.transform.GetChild(i).gameObject.GetComponent<BonusScr>().fill = 1;
					}
				}
			}
			Destroy(collision.gameObject);
		}

		if (collision.gameObject.tag == "Ochkistop" && !die)
		{
			if (!ochkistop)
			{
				GameTools.GameT.BonusP("ochkistop");
				ochkistop = true;
			}
			else
			{
				for (int i = 0; i < GameTools.GameT.BonusPanel.transform.childCount; i++)
				{
					if (GameTools.GameT.BonusPanel.transform.GetChild(i).gameObject.name == "ochkistop")
					{
						GameTools.GameT.BonusPanel.transform.GetChild(i).gameObject.GetComponent<BonusScr>().fill = 1;
					}
				}
			}

			Destroy(collision.gameObject);
		}

		if (collision.gameObject.tag == "Rain" && !die)
		{
			if (PlayerPrefs.GetString("SelPers") != "The cooler Johnny")
			{
				if (!rain)
				{
					GameTools.GameT.BonusP("rain");
					rain = true;
					// Rain also calls Spawn.sp.Rain() when it is first picked up.
					Spawn.sp.Rain();
				}
				else
				{
					for (int i = 0; i < GameTools.GameT.BonusPanel.transform.childCount; i++)
					{
						if (GameTools.GameT.BonusPanel.transform.GetChild(i).gameObject.name == "rain")
						{
							GameTools.GameT.BonusPanel.transform.GetChild(i).gameObject.GetComponent<BonusScr>().fill = 1;
						}
					}
				}
			}
			Destroy(collision.gameObject);
		}

		if (collision.gameObject.tag == "X" && !die)
		{
			if (PlayerPrefs.GetString("SelPers") != "The cooler Johnny")
			{
				if (!x)
				{
					GameTools.GameT.BonusP("x");
					x = true;
				}
				else
				{
					for (int i = 0; i < GameTools.GameT.BonusPanel.transform.childCount; i++)
					{
						if (GameTools.GameT.BonusPanel.transform.GetChild(i).gameObject.name == "x")
						{
							GameTools.GameT.BonusPanel.transform.GetChild(i).gameObject.GetComponent<BonusScr>().fill = 1;
						}
					}
				}
			}

			Destroy(collision.gameObject);
		}
	}

	private void Shake()
	{
		CameraShake.Shake(0.7f, 0.2f);
	}

	/// <summary>
	/// Clears the flag, hides child 1 and destroys every BonusPanel child named "shield". Destroy
	/// takes effect at frame end, so childCount and the indices stay stable during the loop.
	/// </summary>
	public void ShieldEnd()
	{
		shield = false;
		gameObject.transform.GetChild(1).gameObject.SetActive(false);
		for (int i = 0; i < GameTools.GameT.BonusPanel.transform.childCount; i++)
		{
			if (GameTools.GameT.BonusPanel.transform.GetChild(i).gameObject.name == "shield")
			{
				Destroy(GameTools.GameT.BonusPanel.transform.GetChild(i).gameObject);
			}
		}
	}

	/// <summary>
	/// Hides the coin counter and coin icon 1.5 s after a pickup.
	/// </summary>
	IEnumerator Hidden()
	{
		yield return new WaitForSeconds(1.5f);
		GameTools.GameT.Coins.gameObject.SetActive(false);
		GameTools.GameT.Coin.SetActive(false);
	}

	/// <summary>
	/// Plays the child 0 particles, then plays clips[0] through this object's AudioSource via
	/// StartAudio(-1, ...), and calls ReadyF(1).
	/// </summary>
	IEnumerator Part()
	{
		gameObject.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
		gameObject.GetComponent<AudioSource>().clip = GameTools.GameT.clips[0];
		GameTools.GameT.StartAudio(-1, GetComponent<AudioSource>());
		GameTools.GameT.ReadyF(1);
		yield return new WaitForSeconds(0.3f);
	}

	/// <summary>
	/// Shows the death panel after 0.8 s; when GameT.r equals 1, its child 4 is hidden.
	/// </summary>
	IEnumerator DiePan()
	{
		yield return new WaitForSeconds(0.8f);
		GameTools.GameT.DiePanel.SetActive(true);
		if(GameTools.GameT.r == 1)
		{
			GameTools.GameT.DiePanel.transform.GetChild(4).gameObject.SetActive(false);
		}

	}
}
