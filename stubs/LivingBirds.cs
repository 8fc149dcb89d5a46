// Stand-in for the Living Birds asset's bird (lb_Bird): on CrowIsClose it flies off, which is
// printed as the phone would show it.
using UnityEngine;

public class lb_Bird : MonoBehaviour
{
    void CrowIsClose()
    {
        Host.Show(name + " flies off");
    }
}
