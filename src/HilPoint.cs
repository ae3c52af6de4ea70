/*
 * Tracks health for enemies and turrets, pays out a reward once on death, and draws a health bar
 * over the object. Enemies wait for their death clip to finish, then raise OnDeath so the spawner
 * can replace them, and are destroyed. Other tagged objects are destroyed at once without raising
 * OnDeath.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HilPoint : MonoBehaviour
{
	public GameObject Exsploise;
	public Action<HilPoint> OnDeath;
	public float Health, HealthMax, HelthNow;
    public float HPTextY;

    public bool DeadB;

    public Slider HPSlider;
	public Texture XP;
	public float Distance;
	public AnimationClip Dead;
	
	public Vector3 screenPos;
	
    void Start()
    {
	    // The starting Health becomes the maximum, so HelthNow goes from 1 down to 0.
	    HealthMax = Health;
    }

	void Update()
	{
		
		
		HelthNow = Health / HealthMax;

		Distance = Vector3.Distance(GameObject.Find("Player").transform.position, gameObject.transform.position);
		// DeadB makes the reward of 50 money and 50 score pay out only once.
		if (Health <= 0 && !DeadB)
		{
			if (gameObject.tag == "Enemy")
			{
				GetComponent<Enemy>().enabled = false;
				GetComponent<Animation>().Play(Dead.name, PlayMode.StopAll);
			}

			DeadB = true;
            MoneyPanel.Instance.AddMoney(50);
			OchivPanel.Instance.AddOchiv(50);
            Instantiate(Exsploise, transform.position, Quaternion.identity).SetActive(true);
		}
		if (DeadB)
		{
			if (gameObject.tag == "Enemy")
			{
				if (!GetComponent<Animation>().isPlaying)
				{
					if (OnDeath!=null)
					OnDeath(this);
					Destroy(gameObject);
				}
			}
			else
			{
				Destroy(gameObject);
			}
		}
	}

	public void ReceiveDamage(int damage)
	{
		Health -= damage;
	}

	private void OnGUI()
	{
		if (Distance < 1500)
		{
			screenPos = Camera.main.WorldToScreenPoint(transform.position);
			// The bar scales by 100/Distance: at 100 units it is 1000*HelthNow wide, at 500 units
			// it is 200*HelthNow. Its height is the full width divided by 20. The y value is
			// flipped because screen points count from the bottom.
			GUI.DrawTexture(new Rect(screenPos.x - 500 * (1 / (Distance / 100)), Screen.height - screenPos.y - HPTextY * (1 / (Distance / 100)), 1000 * (1 / (Distance / 100)) * HelthNow, 1000 * (1 / (Distance / 100)) / 20), XP);
		}
        }
    }
