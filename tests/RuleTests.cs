/*
 * Xunit tests in which every test first calls City, then sets up objects directly or drives input
 * through Run scripts, and asserts on the enemy list, health, live shots or medics.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules and branches that the game's actions rest on.
public class RuleTests : Play
{
    [Theory]
    [InlineData(5000, 30)]
    [InlineData(7500, 50)]
    [InlineData(20000, 70)]
    public void AKillAtABandsLowerBoundIsReplacedInThatBand(int score, int needEnemy)
    {
        City();
        // Adds points 50 short of the band's bound, for example 4950 for 5000, before the kill.
        OchivPanel.Instance.AddOchiv(score - 50);
        HilPoint enemy = Respawn.Enemies[0];
        Kill(enemy);
        // Waits, with a limit of 2, for the killed enemy to leave the list, so NeedEnemy is read
        // only after that.
        Assert.True(Until(() => !Respawn.Enemies.Contains(enemy), 2));
        Assert.Equal(needEnemy, Respawn.NeedEnemy);
        Assert.True(Respawn.Enemies.Count >= 10);
    }

    [Fact]
    public void NoShotIsArmedWhileWalking()
    {
        City();
        Run("axis Vertical 1", "button Player FireF", "wait 0.1");
        Assert.DoesNotContain(Shots(), s => s.WhoS == 0);
    }

    [Fact]
    public void AnEnemysShotHurtsNoEnemy()
    {
        City();
        HilPoint enemy = Place(Respawn.Enemies[0], 300);
        // Turning off the Enemy component keeps the enemy's own behaviour out of the result.
        enemy.GetComponent<Enemy>().enabled = false;
        var shot = Object.Instantiate(Player.FireBAll, enemy.transform.position + new Vector3(0, 40, -60), Quaternion.identity).GetComponent<Fire>();
        shot.WhoS = 1;
        Run("wait 0.3");
        Assert.Equal(200, enemy.Health);
        Assert.DoesNotContain(shot, Shots());
    }

    [Fact]
    public void OnlyThePlayerPicksUpAMedic()
    {
        City();
        Medic medic = Respawn.medicL[0];
        // Puts the medic 150 along z from the player before the player fires.
        medic.transform.position = Player.transform.position + new Vector3(0, 0, 150);
        Run("button Player FireF", "wait 0.5");
        Assert.Contains(medic, Object.FindObjectsOfType<Medic>());
        Assert.Contains(medic, Respawn.medicL);
    }
}
