/*
 * With _isGravity set, any entry resets gravity to default. Otherwise the first Obstacle entry
 * calls ComeBack once.
 */
using UnityEngine;

public class LevelSelrelia_3Collider : MonoBehaviour 
{
	public LevelSelrelia_3 level;
	public bool _isGravity = false;
	private bool _isDone = false;
	void OnTriggerEnter(Collider col)
	{
		if (_isGravity) 
		{
			Physics.gravity = new Vector3 (0, Utilidades.defaultGravityY, 0);
		} 
		else if (col.gameObject.tag == "Obstacle") 
		{
			if (!_isDone) 
			{
				_isDone = true;
				level.ComeBack ();
			}
		}
	}
}
