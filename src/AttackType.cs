/// <summary>
/// Kinds of player action; ATTACK_NONE marks no attack.
/// </summary>
public enum AttackType
{
	ATTACK_NONE,
	ATTACK_LIGHT,
	ATTACK_HARD,
	SHOOT_ATTACK,
	JUMP_ACTION
}
