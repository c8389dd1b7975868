/*
 * Hides the menseki button on Awake; once menseki is called, mensekiScene loads on the next frame.
 * Later calls are ignored because pushing stays false and nextWait stays at 0.
 */
using UnityEngine;

public class plologue : MonoBehaviour
{
	public UIButton mensekiBtn;
    public string mensekiScene = string.Empty;
    int nextWait = 20;

    private bool pushing = true;
    void Awake()
    {
        ((AutoSpriteControlBase)mensekiBtn).Hide(true);
    }

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
        if(pushing == false && nextWait > 0)
        {
            nextWait--;
            if(nextWait <= 0)
            {
			    Application.LoadLevel(mensekiScene);
            }
        }
	}

	public void menseki()
	{
        if (pushing)
        {
            nextWait = 1;
            pushing = false;
        }
	}
    
}
