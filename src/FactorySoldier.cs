/*
 * Loads a soldier prefab named after the ninja type, instantiates it and raises its life by a
 * random amount. It also picks random ninja types for the spawner.
 */
using UnityEngine;
using NinjaTap;

public class FactorySoldier : MonoBehaviour {

	//Attention a bien modifier cette variable ( FactorySoldier.nbType doit correspondre au nombre d'enum TYPE_NINJA )
	public const int nbType = 1;

	public static GameObject createSoldier(TYPE_NINJA t, int soldierLvl)
	{
		if (soldierLvl.Equals(null))
		{
			throw new UnityException ("soldierLvl est null !");
		}
		// Integer Random.Range excludes the maximum, so soldierLvl 3 yields 0, 1 or 2 extra life
		// points.
		int lvl = Random.Range (0, soldierLvl);
		GameObject newSoldier = (GameObject)Resources.Load("Prefabs/soldier_"+t.ToString(), typeof(GameObject));
		if (newSoldier == null)
		{
			throw new UnityException ("Type de soldat inconnue !");
		}
		GameObject soldier = (GameObject)Instantiate (newSoldier);
		soldier.GetComponent<AbstractSoldier> ().addLife(lvl);
		return soldier;
	}

	public static GameObject createSoldier(TYPE_NINJA t)
	{
		return createSoldier (t, 0);
	}

    public static TYPE_NINJA getRandomType(int limit){
        // limit is capped at nbType; with nbType 1, any limit of 1 or more returns the first enum
        // value.
        if (limit > nbType){
            limit = nbType;
        }
        return (TYPE_NINJA)Random.Range (0, limit);
    }
}
