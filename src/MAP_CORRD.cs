/// <summary>
/// A cell of a map grid (50, 200 or 400 cells a side). == compares the cells.
/// </summary>
public class MAP_CORRD
{
	public int x;
	public int y;

	public static bool operator ==(MAP_CORRD a, MAP_CORRD b)
	{
		return a.x == b.x && a.y == b.y;
	}

	public static bool operator !=(MAP_CORRD a, MAP_CORRD b)
	{
		return !(a == b);
	}

	public override bool Equals(object obj)
	{
		return obj is MAP_CORRD && this == (MAP_CORRD)obj;
	}

	public override int GetHashCode()
	{
		return x * 400 + y;
	}
}
