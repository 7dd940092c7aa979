// A feature granted by a special store item; the name matches that item's code and is saved in UserModel.unlockedCodes.
public enum UnlockCode
{
    removeads
}
