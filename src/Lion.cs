using UnityEngine;

public class Lion : MonoBehaviour {

    // 1 is the jump, which LionControll drives; 2 is the close attack.
    public int attackMode;

    public void attack()
    {
        if (attackMode != 2)
        {
            return;
        }
        // The same reach that LionControll.Attack_2 uses.
        foreach (GameObject prey in FindObjectOfType<GamePlay>().parkingArea)
        {
            if (prey != null && Vector3.Distance(prey.transform.position, transform.position) <= 6)
            {
                Destroy(prey);
            }
        }
    }
}
