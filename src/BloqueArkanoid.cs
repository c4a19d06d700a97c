/*
 * Breakable block whose golpe call spends one hit; at zero it may spawn a prize, adds player
 * score, reports its removal to PonBloques and destroys itself.
 */
using UnityEngine;

public class BloqueArkanoid : MonoBehaviour
{
	public sbyte aguante;
	public bool indestructible;
	public bool premio;
	public GameObject premioG;

	// Use this for initialization
	private void Start ()
	{
		// Indestructible blocks are still destroyed after five hits, but give no prize, score or
		// block count.
		if (indestructible)
		{
			aguante = 5;
		}
	}
	
	// Update is called once per frame
	private void Update ()
	{
	}

	public void golpe()
	{
		if (!indestructible)
		{
			aguante--;
			if (aguante <= 0)
			{
				if (premio)
				{
					Instantiate(premioG, transform.position, Quaternion.identity);
				}

				GameObject.Find("Player").GetComponent<mueveConDedo>().puntosSum();
				Destroy(gameObject);
				GameObject.Find("GeneraBloques").GetComponent<PonBloques>().restarBloques();
			}
		}
		else
		{
			aguante--;
			if (aguante <= 0)
			{
				Destroy(gameObject);
			}
		}
	}
}
