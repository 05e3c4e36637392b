/*
 * Two-step active skill. UseSkill registers AffectTarget as PlayerInput.targetSkill, and
 * AffectTarget later casts a ray from a screen point against the layer named in layerToDetect. The
 * hit transform goes into target, which subclasses read after calling the base.
 */
using UnityEngine;

public class TargetSkill : ActiveSkill {
	protected Transform target;
	protected string layerToDetect = string.Empty;

	public virtual bool AffectTarget (Vector3 pos) {
		// The camera ray reaches 20 units and only hits colliders on the subclass's chosen layer.
		RaycastHit2D rayHit = Physics2D.GetRayIntersection (Camera.main.ScreenPointToRay (pos), 20, 1 << LayerMask.NameToLayer (layerToDetect));

		if (rayHit.collider) {
			target = rayHit.transform;
		} else {
			target = null;
		}

		// A miss clears target, so a stale target from an earlier cast is never reused.
		return target != null;
	}

	public override void UseSkill () {
		base.UseSkill ();
		PlayerInput.targetSkill = AffectTarget;
	}
}
