/*
 * Sets up the player's level behaviour. In Start it looks up the QuestManager, resets the time
 * scale and, for certain quest numbers, activates the Ally objects one by one next to their
 * masters. While the character controller moves, touching an object tagged Props that has a
 * Rigidbody makes it dynamic, pushes it and enables its PropsDestroyer.
 */
using System.Collections;
using UnityEngine;

public class GamePlay : MonoBehaviour
{
    QuestManager questManager;

    GameObject mainModel;
    public GameObject[] Ally;
    [HideInInspector]
    public Transform PopUpsPrefab;
    StatusC status;
    public bool triger;

    // Use this for initialization
    void Start()
    {
        questManager = FindObjectOfType(typeof(QuestManager)) as QuestManager;
        // A reloaded scene therefore starts at normal speed even after the near-zero pause scale.
        Time.timeScale = 1;
        mainModel = gameObject;
        status = GetComponent<StatusC>();
        // Allies appear for quests 3, 4, 13, 17 and 18 and for every quest from 20 on.
        if (questManager.currentQuest == 3 ||
          questManager.currentQuest == 4 ||
          questManager.currentQuest == 13 ||
          questManager.currentQuest == 17 ||
          questManager.currentQuest == 18 ||
          questManager.currentQuest >= 20)
        {
            StartCoroutine(ActiveAlly());
        }
    }



    // Update is called once per frame
    void Update()
    {


    }

    void OnControllerColliderHit(ControllerColliderHit other)
    {
        if (other.gameObject.tag == "Props")
        {
            if (other.gameObject.GetComponent<Rigidbody>())
            {
                if (other.gameObject.GetComponent<Rigidbody>().isKinematic)
                {
                    other.gameObject.GetComponent<Rigidbody>().isKinematic = false;
                    other.gameObject.GetComponent<Rigidbody>().useGravity = true;
                }
                // The force is (1.5, 0.5, 0) × 500 = (750, 250, 0) in world space, so props fly
                // toward +X whatever the hit direction.
                other.gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(1.5f, 0.5f, 0) * 500);
                other.gameObject.GetComponent<PropsDestroyer>().enabled = true;
            }

        }

    }

    void OnTriggerStay(Collider other)
    {

    }

    void OnTriggerExit(Collider other)
    {
    }


    IEnumerator waitForCam()
    {
        yield return new WaitForSeconds(1.5f);
    }

    IEnumerator ActiveAlly()
    {
        foreach (GameObject item in Ally)
        {
            item.SetActive(true);
            // Places each ally 5 units behind its AIfriendC master on world Z; each ally must
            // carry AIfriendC with a master set.
            item.transform.position = item.GetComponent<AIfriendC>().master.transform.position - new Vector3(0, 0, 5);
            // The wait follows every ally, so n allies take 2n seconds in all.
            yield return new WaitForSeconds(2f);
        }
    }
}
