/*
 * Drops random items in rounds. Each round spawns up to max_item items at random points, then
 * refills the pool and waits before starting the next round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Random_Item : MonoBehaviour
{
    public Transform[] trans_item;
    public GameObject[] item;
    

    List<int> list_item = new List<int>();
    float time;
    int i_list;
    
    // Use this for initialization
    void Start()
    {
        resetList();

        StartCoroutine(_DropItem());
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.D))
        {
          
        }
    }

    IEnumerator _DropItem()
    {
        // The int form of Random.Range excludes its upper bound, so each round drops 0 or 1 items.
        int max_item = Random.Range(0, 2);
        for (int i = 0; i < max_item; i++)
        {
            int i_item = getItem();
            int i_trans = Random.Range(0, trans_item.Length);

			Instantiate(item[i_item], trans_item[i_trans].position, Quaternion.identity);

            // Removing the picked entry keeps it from repeating within a round; getItem sets
            // i_list.
            list_item.RemoveAt(i_list);
            yield return new WaitForSeconds(1.5f);
        }

        resetList();
        // Waits 8 or 9 seconds, again because the upper bound is excluded.
        yield return new WaitForSeconds(Random.Range(8, 10));
        StartCoroutine(_DropItem());
    }

    int getItem()
    {
        do
        {
            // Positions above 2 are rerolled when Random.Range(0, 10) gives 6 to 9, four times in
            // ten, so the first three items come up more often.
            i_list = Random.Range(0, list_item.Count);
        } while (i_list > 2 && Random.Range(0, 10) > 5);

        return list_item[i_list];
    }

    void resetList()
    {
        list_item.Clear();
        for (int i = 0; i < item.Length; i++)
        {
            list_item.Add(i);
        }
    }
}
