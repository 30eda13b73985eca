/*
 * Drops an egg by applying gravity itself in FixedUpdate. On the first trigger it enters, it stops
 * falling, swings its two halves open to set angles, fades out all its materials and destroys
 * itself. OnEnable moves the materials to the transparent render queue so the fade is drawn.
 */
using System.Collections;
using UnityEngine;

public class Level84Controller_Egg : MonoBehaviour
{
	public Rigidbody m_left, m_right;
	[Tooltip("This should have all the mesh renderers that the egg has, including left side, right side and their cylinders.")]
	public MeshRenderer[] eggMeshRenderers;
	public float m_speed;
	public Vector3 m_degreesLeft, m_degreesRight;

    [Tooltip("Delay before the egg gets destroyed after opening.")]
    public float destroyDelayTime;

	private BoxCollider boxCollider;
	private Vector3 velocity;
	private bool isFalling = true;

	private void OnEnable()
	{
		boxCollider = GetComponent<BoxCollider>();

        MakeMaterialsTransparent();
    }

	private void FixedUpdate()
	{
		if (!isFalling)
			return;

		//De acá sacamos lo de rigidbody manual
		velocity += Physics.gravity * Time.fixedDeltaTime;
		GetComponent<Rigidbody>().MovePosition(GetComponent<Rigidbody>().position + velocity * Time.fixedDeltaTime);
	}

	private IEnumerator _Open()
	{
		Quaternion targetQuatLeft = Quaternion.Euler(m_degreesLeft);
		Quaternion targetQuatRight = Quaternion.Euler(m_degreesRight);
		// Only the left half's angle ends the loop, while the right half turns at the same rate
		// toward its own target.
		while (Quaternion.Angle(m_left.rotation, targetQuatLeft) != 0)
		{
			m_left.MoveRotation(Quaternion.RotateTowards(m_left.rotation, targetQuatLeft, Time.deltaTime * m_speed));
			m_right.MoveRotation(Quaternion.RotateTowards(m_right.rotation, targetQuatRight, Time.deltaTime * m_speed));
			yield return new WaitForFixedUpdate();
		}

		float timer = 0;
		while (timer < destroyDelayTime)
		{
			// Example with destroyDelayTime 2: at 0.5 seconds alpha is 0.75.
			SetMaterialsAlpha(1f - timer / destroyDelayTime);
			timer += Time.deltaTime;
			yield return null;
		}

		Destroy(gameObject);
	}

	private void MakeMaterialsTransparent()
	{
		int renderQueue = 3000;
		for (int i = 0; i < eggMeshRenderers.Length; i++)
		{
			// Renderer.materials returns material copies for this renderer, so the change affects
			// only this egg.
			Material[] materials = eggMeshRenderers[i].materials;
			for (int j = 0; j < materials.Length; j++)
			{
				materials[j].renderQueue = renderQueue;
			}
		}
	}
	private void SetMaterialsAlpha(float alpha)
	{
		for (int i = 0; i < eggMeshRenderers.Length; i++)
		{
			Material[] materials = eggMeshRenderers[i].materials;
			for (int j = 0; j < materials.Length; j++)
			{
				Color materialColor = materials[j].color;
				materialColor.a = alpha;
				materials[j].color = materialColor;
			}
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		isFalling = false;

		// Turning off the box collider stops it from making further trigger contacts that would
		// restart the opening.
		boxCollider.enabled = false;
        
        StartCoroutine(_Open());
	}
}
