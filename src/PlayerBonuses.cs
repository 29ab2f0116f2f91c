/*
 * Per-player named float bonuses, kept in a Mirror SyncDictionary so server changes reach clients.
 */
using Mirror;

public class PlayerBonuses: NetworkBehaviour
{
    public SyncDictionary<string, float> bonuses = new SyncDictionary<string, float>();
}
