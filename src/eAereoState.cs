/// <summary>
/// State of the player's aircraft: in flight, taking off, landing on a runway, a deck or the water,
/// on the ground or the deck, on the catapult, refuelling, or wrecked.
/// </summary>
public enum eAereoState
{
    NONE,
    INVOLO,
    DECOLLO,
    ATTERRAGGIO,
    APPONTAGGIO,
    AMMARAGGIO,
    ATERRA,
    ATTERRATOBASE,
    ATTERRATOHANGAR,
    INPONTE,
    APPONTATO,
    INMARE,
    AMMARATO,
    LANCIOPRONTO,
    LANCIO,
    REFUELING,
    COLLISIONETERRA,
    ESPLOSO
}
