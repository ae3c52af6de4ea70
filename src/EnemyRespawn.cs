/*
 * Spawns the level's enemies, cars and medic pickups under this object and keeps lists of them.
 * Killed enemies and used medics call back through OnDeath, which removes them from the list and
 * spawns a replacement. The score in OchivPanel picks how many enemies are wanted and how many
 * spawn points they may use. Update tops up enemies one per frame until the count reaches
 * NeedEnemy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AppodealAds.Unity.Api;

public class EnemyRespawn : MonoBehaviour 
{
	public GameObject EnemyPrefab;
    public GameObject[] CarPrefab;
    public GameObject MedicPrefab;
    public List<HilPoint> Enemies;
    public List<CarMove> Cars;
    public List<Medic> medicL;
	public int NeedCar, NeedMedic, NeedEnemy;
	/// <summary>
	/// The top score band picks indices up to 29, so this list needs at least 30 entries.
	/// </summary>
	public List<Transform> Positions;

	public void Start()
	{
		Appodeal.show(Appodeal.BANNER_BOTTOM);
		// Ten enemies start at the first seven spawn points.
		for (int i = 0; i < 10; i++)
		{
			GenerateEnemy(Positions[UnityEngine.Random.Range(0, 7)].position);
		}

		for (int i = 0; i < NeedCar; i++)
		{
			GenerateCar();
		}

		for (int i = 0; i < NeedMedic; i++)
		{
			// Medics only use spawn points with an index below NeedMedic.
			GenerateMedic(Positions[UnityEngine.Random.Range(0, NeedMedic)].position);
		}
	}

	private void GenerateEnemy(Vector3 position)
	{
		GameObject GO = Instantiate(EnemyPrefab, position, Quaternion.identity, transform);
		HilPoint Hp = GO.GetComponent<HilPoint>();
		// Subscribing here is what makes a killed enemy get replaced.
		Hp.OnDeath += RemoveEnemy;
        GO.SetActive(true);
        Enemies.Add(Hp);
	}

    private void GenerateCar()
    {
        // Picks one of the first three car prefabs.
        GameObject GO = Instantiate(CarPrefab[UnityEngine.Random.Range(0,3)]);
        CarMove CM = GO.GetComponent<CarMove>();
        GO.SetActive(true);
        Cars.Add(CM);
    }

    private void GenerateMedic(Vector3 position)
    {
        GameObject GO = Instantiate(MedicPrefab,position,new Quaternion() , transform);
        Medic MC = GO.GetComponent<Medic>();
        MC.OnDeath += RemoveMedic;
        GO.SetActive(true);
        medicL.Add(MC);
    }

    private void RemoveMedic(Medic medic)
    {
        medicL.Remove(medic);
        GenerateMedic(Positions[UnityEngine.Random.Range(0, NeedMedic)].position);
    }

    /// <summary>
    /// The score bands do not overlap, so exactly one replacement spawns per death. For example, a
    /// score of 6000 sets NeedEnemy to 30 and uses spawn points 0 to 14.
    /// </summary>
    private void RemoveEnemy(HilPoint enemy)
	{
		Enemies.Remove(enemy);
		// Each band starts at its lower bound.
		if (OchivPanel.Instance.Ochiv < 5000)
		{
			NeedEnemy = 20;
			GenerateEnemy(Positions[UnityEngine.Random.Range(0, 7)].position);
		}
		if (OchivPanel.Instance.Ochiv >= 5000 && OchivPanel.Instance.Ochiv < 7500)
		{
			NeedEnemy = 30;
			GenerateEnemy(Positions[UnityEngine.Random.Range(0, 15)].position);
		}
		if (OchivPanel.Instance.Ochiv >= 7500 && OchivPanel.Instance.Ochiv < 20000)
		{
			NeedEnemy = 50;
			GenerateEnemy(Positions[UnityEngine.Random.Range(0, 25)].position);
		}
		if (OchivPanel.Instance.Ochiv >= 20000)
		{
			NeedEnemy = 70;
			GenerateEnemy(Positions[UnityEngine.Random.Range(0, 30)].position);
		}


    }

    private void RemoveCar(CarMove car)
    {
        Cars.Remove(car);
        GenerateCar();
    }

    public void Update()
    {
		// NeedEnemy keeps its Inspector value until the first death, then follows the score band,
		// adding one enemy per frame until the count is reached.
		if (Enemies.Count < NeedEnemy)
		{
			if (OchivPanel.Instance.Ochiv < 5000)
			{
				GenerateEnemy(Positions[UnityEngine.Random.Range(0, 7)].position);
			}
			if (OchivPanel.Instance.Ochiv >= 5000 && OchivPanel.Instance.Ochiv < 7500)
			{
				GenerateEnemy(Positions[UnityEngine.Random.Range(0, 15)].position);
			}
			if (OchivPanel.Instance.Ochiv >= 7500 && OchivPanel.Instance.Ochiv < 20000)
			{
				GenerateEnemy(Positions[UnityEngine.Random.Range(0, 25)].position);
			}
			if (OchivPanel.Instance.Ochiv >= 20000)
			{
				GenerateEnemy(Positions[UnityEngine.Random.Range(0, 30)].position);
			}
		}
	}
}
