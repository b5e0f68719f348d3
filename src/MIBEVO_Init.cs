using UnityEngine;

public class MIBEVO_Init : MonoBehaviour
{

    public bool test_ads;

    void Awake()
    {  
    }
}
