// A guided-tour step; its name is the key saved in UserModel.unlockedTours.
public enum TourArea
{
    buy_ball,
    visit_balls,
    first_game
}
