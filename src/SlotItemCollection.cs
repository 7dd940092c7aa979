// The items of the created-player save slots (IPlayerSaveData.GetSlotItemCollection); no slot item is defined yet.
public class SlotItemCollection
{
}
