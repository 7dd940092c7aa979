// The animation set a store move belongs to.
public enum MoveCategory
{
    Dunk,
    Crossover,
    Dribble,
    Jumpshot,
    Layup,
    Taunt
}
