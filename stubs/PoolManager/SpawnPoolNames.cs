// Stand-in for the SpawnPoolNames namespace of the PoolManager set-up (GameManager.cs has `using
// SpawnPoolNames;` and uses nothing from it); a namespace exists only with a type in it.
namespace SpawnPoolNames
{
	public static class PoolNames
	{
	}
}
