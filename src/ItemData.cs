/*
 * An equipment piece as two saved indexes, both 0 when new.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class ItemData
{
    public ObscuredInt objectIndex = 0;
    public ObscuredInt imageIndex = 0;
}
