using System.Collections.Generic;
using System.Linq;
using Xunit;

public class JobTests
{
    [Fact]
    public void ShuffleStrReturnsAPermutationAndPartitionCutsChunks()
    {
        Assert.Equal("00011", string.Concat("00011".ShuffleStr().OrderBy(c => c)));
        var chunks = new List<int> { 1, 2, 3, 4, 5 }.partition(2);
        Assert.Equal(new[] { "1,2", "3,4", "5" }, chunks.Select(c => string.Join(",", c)));
    }
}
