using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

// The engine stand-in and the game's singletons are process-wide: tests run one at a time, classes in a fixed order
// (by name; the in-game screens first and the item screens last, whose caches outlive a reset).
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("ClassOrder", "Billiards.Tests")]

public class ClassOrder : ITestCollectionOrderer
{
	public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections)
	{
		// Ordering by a flag puts false first: ItemJobTests last, InGameJobTests first, the rest
		// by name between them.
		return collections.OrderBy(c => c.DisplayName.Contains("ItemJobTests")).ThenBy(c => !c.DisplayName.Contains("InGameJobTests")).ThenBy(c => c.DisplayName);
	}
}
