/*
 * Checks two shared helpers: picking distinct random indices and copying a UI prefab under a
 * parent.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class OwnClassTests : GameFixture
{
	[Fact]
	public void RandomNumbersAreDistinctAndInRangeAndAllOfThemShuffle()
	{
		// Picking 3 of 5 must give three different indices from 0 to 4, and asking for 13 of 13
		// must give every index from 0 to 12 exactly once.
		List<int> some = TFCommon.Instance().GetRandomNumbers(5, 3);
		Assert.Equal(3, some.Distinct().Count());
		Assert.All(some, n => Assert.InRange(n, 0, 4));
		List<int> all = TFCommon.Instance().GetRandomNumbers(13, 13);
		Assert.Equal(Enumerable.Range(0, 13), all.OrderBy(n => n));
	}

	[Fact]
	public void UIObjectsAreCopiedUnderTheParentAtLocalZero()
	{
		GameObject parent = new GameObject("Parent");
		parent.transform.position = new Vector3(5, 6, 7);
		parent.transform.localScale = new Vector3(2, 2, 2);
		GameObject copy = TFGameTool.InstantiateUIObject(TFGameTool.LoadUIObject("PausePanel"), parent.transform);
		Assert.Same(parent.transform, copy.transform.parent);
		// The copy sits at the parent's world position with unit local scale, even though the
		// parent is scaled by 2.
		Assert.Equal(new Vector3(5, 6, 7), copy.transform.position);
		Assert.Equal(Vector3.one, copy.transform.localScale);
		Assert.NotNull(copy.GetComponent<TFPausePannel>());
	}
}
