// What a selectable avatar shows: the player, his team and whether it is the home side.
public class PlayerInfo
{
    public BasketPlayer player;
    public bool isHome;
    public BasketballTeam team;
}
