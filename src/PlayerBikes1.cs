// The bikes the player can ride.
public enum PlayerBikes1
{
	Bike1,
	Bike2,
	Bike3,
	Bike4
}
