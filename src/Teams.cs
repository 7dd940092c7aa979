// The league's teams; the names are part of saved trophy and goal keys.
public enum Teams
{
	Alaska,
	BarakoBull,
	Blackwater,
	Ginebra,
	GlobalPort,
	Kia,
	Meralco,
	NLEX,
	Purefoods,
	RainOrShine,
	SanMiguel,
	TalkNText,
	Gilas1,
	Gilas2,
	Gilas3,
	Gilas4,
	North2015,
	South2015,
	North2016,
	South2016
}
