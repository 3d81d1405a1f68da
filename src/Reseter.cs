/*
 * Reactivates the listed objects and shows each coin holder at random. Coins inside a shown holder
 * are all re-enabled, since pickups deactivate them.
 */
using UnityEngine;

public class Reseter : MonoBehaviour
{
    public GameObject[] objectsToActivate;
    public GameObject[] coinHolders;

    public void Reset()
    {
        for (int i = 0; i < objectsToActivate.Length; i++)
            objectsToActivate[i].SetActive(true);

        
        for(int i = 0; i < coinHolders.Length; i++)
        {            
            // Random.Range with ints excludes the maximum, so 51..99 give about a 49% chance.
            bool showCoins = Random.Range(0, 100) > 50;
            coinHolders[i].SetActive(showCoins);
            if (showCoins)
            {
                foreach (Transform coin in coinHolders[i].transform)
                    coin.gameObject.SetActive(true);
            }
        }
    }
}
