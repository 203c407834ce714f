// Replacement for the UnityRandom library (outside code): dice rolled for real from a
// System.Random made from the seed.
using System;
using System.Linq;

namespace URandom
{
	public class DiceRoll
	{
		public enum DiceType
		{
			D1000 = 1000
		}

		public int[] result;
	}
}

public class UnityRandom
{
	private readonly Random random;

	public UnityRandom (int seed)
	{
		random = new Random (seed);
	}

	/// <summary>Rolls count dice of that many sides, each from 1 to the sides.</summary>
	public URandom.DiceRoll RollDice (int count, URandom.DiceRoll.DiceType type)
	{
		return new URandom.DiceRoll { result = Enumerable.Range (0, count).Select (roll => random.Next (1, (int)type + 1)).ToArray () };
	}
}
