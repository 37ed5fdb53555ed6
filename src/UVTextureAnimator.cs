/*
 * Scrolls a texture on one material of a renderer by adding uvSpeed * deltaTime to an offset each
 * LateUpdate. With selfAnimate, the renderer is taken from this object in Awake. The offset keeps
 * growing even while the renderer is missing or disabled; uvSpeed (0.1, 0) gives an x offset of 1
 * after 10 seconds.
 */
using UnityEngine;

public class UVTextureAnimator : MonoBehaviour {
    [SerializeField]
    private Renderer renderTarget;
 
    public Vector2 uvSpeed = new Vector2(0.1f, 0f);
    public string shaderTexName = "_MainTex";
    private Vector2 offset = Vector2.zero;
 	public int matIdx;
	[SerializeField] private bool selfAnimate;

	private void Awake() {
		if(this.selfAnimate)
			this.renderTarget = GetComponent<Renderer>();
	}

	private void LateUpdate() {
		this.offset += this.uvSpeed * Time.deltaTime;

		if(this.renderTarget != null && this.renderTarget.enabled)
			this.renderTarget.materials[this.matIdx].SetTextureOffset(this.shaderTexName, this.offset);
	}
}
