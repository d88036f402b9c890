/// <summary>
/// The player's attacks; each name is also the animator trigger of that attack.
/// </summary>
public enum AttackType
{
    Poke,
    PokePoke,
    FinalPoke,
    Slash,
    SlashSlash,
    FinalSlash
}
