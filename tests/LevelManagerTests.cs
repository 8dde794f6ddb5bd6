/*
 * Checks level 7's per-kind enemy counts and total, that its id generator yields exactly those
 * counts before returning -1, and that level 10 is a boss level with 2400 boss health.
 */
using Xunit;

public class LevelManagerTests
{
	[Fact]
	public void J16_level_strategy_counts_each_kind_and_marks_boss_levels()
	{
		AsLevelManager level7 = new AsLevelManager(7);
		Assert.Equal(new[] { 5, 2, 2, 2 }, new[] { level7.getEnemyCount(0), level7.getEnemyCount(1), level7.getEnemyCount(2), level7.getEnemyCount(3) });
		Assert.Equal(11, level7.getTotalEnemies());
		Assert.False(level7.IsBossLevel());

		int[] spawned = new int[4];
		// The generator hands out kind ids until none are left, so tallying them must reproduce
		// the per-kind counts.
		for (int id = level7.generateEnemyId(); id != -1; id = level7.generateEnemyId())
			spawned[id]++;
		Assert.Equal(new[] { 5, 2, 2, 2 }, spawned);
		Assert.True(level7.isLastShark());

		AsLevelManager level10 = new AsLevelManager(10);
		Assert.True(level10.IsBossLevel());
		Assert.Equal(2400f, level10.getBossHealth());
		// A kind with no enemies on a level reports -1 rather than 0.
		Assert.Equal(-1, new AsLevelManager(1).getEnemyCount(1));
	}
}
