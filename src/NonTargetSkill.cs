/*
 * Subclass of ActiveSkill that adds no fields or behaviour of its own.
 */
using UnityEngine;

public class NonTargetSkill : ActiveSkill {
}
