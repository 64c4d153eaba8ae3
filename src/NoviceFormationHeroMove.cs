/*
 * Runs one guided formation step around the hero slots at positions 1 and 0. Awake turns on every
 * slot's collider, hides each slot's offline button, parents this object under the
 * FormationContent, remembers which hero slot 1 holds and shows a copy of that slot under Icon.
 * After each touch ends, LateUpdate leaves colliders on only for the two slots, and Judge raises a
 * NoviceEvent whenever slot 1 holds a different hero. OnDestroy turns all slot colliders back on.
 */
using UnityEngine;


public class NoviceFormationHeroMove : MonoBehaviour
{
    public GameObject Animation;
    public Transform Icon;


    int cellPosition;

    HeroFormationPosition cell;
    HeroFormationPosition cell1;
    bool justRelease=false;

    FormationContent content;

    NoviceUI eventUI;

    void Awake()
    {
        content = FindObjectOfType<FormationContent>();
        for (int i = 0; i < content.ListHeroPosition.Count; i++)
        {
            content.ListHeroPosition[i].GetComponent<BoxCollider>().enabled =true;
            content.ListHeroPosition[i].BtnOffLine.SetActive(false);
        }
        transform.parent = content.transform;
        transform.localScale = Vector3.one;

        cell = content.ListHeroPosition.Find(a => a.Position == 1);
        cell.GetComponent<BoxCollider>().enabled =true;
        // Judge compares against this value: the step counts as done only when slot 1's HeroID is
        // no longer this one.
        cellPosition = cell.HeroID;

        cell1 = content.ListHeroPosition.Find(a => a.Position == 0);
        cell1.GetComponent<BoxCollider>().enabled = true;

        GameObject go = Instantiate(cell.gameObject) as GameObject;
        go.transform.parent = Icon;
        // The copy sits 57 units above the slot in Icon's local space, at the slot's scale.
        go.transform.localPosition = cell.transform.localPosition + new Vector3(0, 57);
        go.transform.localScale = cell.transform.localScale;

        
        eventUI = gameObject.AddComponent<NoviceUI>();
    }

	void Start ()
	{
	}

    void OnDestroy()
    {
        FormationContent content = FindObjectOfType<FormationContent>();

        if (content != null)
        {
            for (int i = 0; i < content.ListHeroPosition.Count; i++)
            {
                content.ListHeroPosition[i].GetComponent<BoxCollider>().enabled =true;
            }
        }
    }


	void LateUpdate ()
    {
        // Any touch arms justRelease, so the check below runs once, on the first frame with no
        // touches.
        if (Input.touchCount > 0)
        {
            justRelease = true;
            return;
        }


        if (justRelease)
        {
            justRelease = false;

            for (int i = 0; i < content.ListHeroPosition.Count; i++)
            {
                content.ListHeroPosition[i].GetComponent<BoxCollider>().enabled = false;
            }

            cell.GetComponent<BoxCollider>().enabled = true;
            cell1.GetComponent<BoxCollider>().enabled = true;

            Judge();
        }
    }

    void Judge()
    {
        bool n = false;
        n = Input.touchCount > 0;
        if (!n)
        {
            if (cell.HeroID != cellPosition)
                ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
