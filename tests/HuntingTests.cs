/*
 * Tests how animals, cars, enemies and the player take hits, die and report it. Hits are delivered
 * by sending OnTriggerEnter straight to the struck object or weapon along with the other collider,
 * so no physics step is needed. Engine.Run then advances time to check delayed effects such as
 * blood marks, smoke, damage and menus. The helpers build objects with the child names the tests
 * search for. The constructor gives every test a fresh level whose GameManager expects one enemy.
 */
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HuntingTests : SceneTest
{
    /// <summary>
    /// xUnit builds a new instance for each test, so these fields never carry over between tests.
    /// </summary>
    GameManager gm;
    UIController ui;

    public HuntingTests()
    {
        gm = Level(out ui);
        gm.LevelEnemies = 1;
    }

    // An "En" animal with its head, detection collider, sound, leg collider and bones.
    static AnimalHealth Animal()
    {
        AnimalHealth animal = Make<AnimalHealth>("Deer");
        animal.tag = "En";
        animal.gameObject.AddComponent<BoxCollider>();
        animal.gameObject.AddComponent<Animator>();
        animal.gameObject.AddComponent<Rigidbody>();
        animal.Head = Child(animal, "Head");
        animal.Head.AddComponent<BoxCollider>();
        animal.AnimalCollider = Child(animal, "AnimalCollider");
        animal.AnimalCollider.AddComponent<BoxCollider>();
        FishDetection detection = animal.AnimalCollider.AddComponent<FishDetection>();
        detection.Alis = animal.gameObject;
        detection.Target = new GameObject("Player");
        // Sound starts disabled so a hit can be seen turning it on; WhiteSplash, bloodSplash and
        // mixamorig:Hips are found by name in the bullet and punch tests.
        Child(animal, "Sound").AddComponent<AudioSource>().enabled = false;
        Child(animal, "Leg").AddComponent<BoxCollider>();
        Child(animal, "WhiteSplash").AddComponent<ParticleSystem>();
        Child(animal, "bloodSplash").AddComponent<ParticleSystem>();
        Child(animal, "mixamorig:Hips");
        // BloodPNG is what a hit clones, seen later as Blood(Clone).
        animal.BloodPNG = new GameObject("Blood");
        return animal;
    }

    static void Arrow(AnimalHealth animal)
    {
        // The arrow is cloned at the animal's position and its collider is handed to the animal's
        // OnTriggerEnter; each arrow takes 50 hp, so 100 falls to 50 and then to 0.
        GameObject arrow = Object.Instantiate(Body("Arrow", "Untagged").gameObject, animal.transform.position, Quaternion.identity);
        animal.gameObject.SendMessage("OnTriggerEnter", arrow.GetComponent<Collider>());
    }

    static bulletscript Bullet()
    {
        bulletscript bullet = Make<bulletscript>("Bullet");
        // The bullet starts moving so that a hit can be seen zeroing its velocity.
        bullet.gameObject.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 40);
        Child(bullet, "Mesh").AddComponent<MeshRenderer>();
        bullet.Cube = new GameObject("Cube");
        // Cube stays as an inactive template; a hit clones it under the hips and activates the
        // clone.
        bullet.Cube.SetActive(false);
        return bullet;
    }

    [Fact]
    public void TwoArrowsKillAnAnimalThatCountsOnceAndStopsItsColliders()
    {
        AnimalHealth animal = Animal();
        animal.NoKill = 1;
        // Linking ThisKilled to EnemyIncrement makes the kill count toward the level's one enemy.
        animal.ThisKilled.AddListener(gm.EnemyIncrement);
        System.Func<int> killed = Counter(animal.ThisKilled), all = Counter(animal.AllKilled), number = Counter(animal.NoOfKilled), caught = Counter(animal.Caught_Trigger);
        Engine.Run(Engine.FrameTime);

        Arrow(animal);
        Assert.Equal(50, animal.hp);
        Assert.True(animal.GetComponentInChildren<AudioSource>().enabled);
        Assert.True(animal.GetComponent<Animator>().GetBool("HitToBody"));
        Assert.Equal(1, caught());
        // The blood mark lasts 5 s: it is still there at 4.9 s and gone at 5 s.
        Engine.Run(4.9f);
        Assert.NotNull(GameObject.Find("Blood(Clone)"));
        Engine.Run(0.1f);
        Assert.Null(GameObject.Find("Blood(Clone)"));

        // The second arrow takes hp from 50 to 0: each kill event fires once, every BoxCollider on
        // the animal and its children is turned off, Death is set and the detection's NotDead goes
        // false.
        Arrow(animal);
        Assert.False(animal.GetComponentInChildren<AudioSource>().enabled);
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { killed(), all(), number(), gm.EnemyDefeated });
        foreach (BoxCollider collider in animal.GetComponentsInChildren<BoxCollider>())
        {
            Assert.False(collider.enabled);
        }
        Assert.True(animal.GetComponent<Animator>().GetBool("Death"));
        Assert.False(animal.AnimalCollider.GetComponent<FishDetection>().NotDead);
    }

    [Fact]
    public void CarHitDamagesLaterAndAttacksSwitchTheHead()
    {
        AnimalHealth animal = Animal();
        Engine.Run(Engine.FrameTime);
        // A car hit sets HitByCar at once but takes its 1 hp only 2 s later (still 100 at 1.9 s).
        animal.gameObject.SendMessage("OnTriggerEnter", Body("Jeep", "Car"));
        Assert.True(animal.GetComponent<Animator>().GetBool("HitByCar"));
        Engine.Run(1.9f);
        Assert.Equal(100, animal.hp);
        Engine.Run(0.1f);
        Assert.Equal(99, animal.hp);

        // AttackOpen and AttackClose switch the head collider on and off.
        animal.AttackOpen();
        Assert.True(animal.Head.GetComponent<BoxCollider>().enabled);
        animal.AttackClose();
        Assert.False(animal.Head.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void BulletAlertsAndDamagesAnUndetectedPlayersTargetAndSticksACube()
    {
        PlayerFight fight = Make<PlayerFight>("3rdPersonController");
        AnimalHealth animal = Animal();
        animal.transform.position = new Vector3(5, 0, 5);
        bulletscript bullet = Bullet(), second = Bullet();
        Engine.Run(Engine.FrameTime);

        // With PlayerFight.Detection false, a bullet takes 0.33 hp, 100 to 99.67, and sets the
        // detection's caught.
        bullet.gameObject.SendMessage("OnTriggerEnter", animal.GetComponent<Collider>());
        Assert.Equal(99.67f, animal.hp, 3);
        Assert.True(animal.AnimalCollider.GetComponent<FishDetection>().caught);
        Assert.True(animal.transform.FindChild("WhiteSplash").GetComponent<ParticleSystem>().isPlaying);
        // The bullet stops, hides its mesh and is destroyed within 0.5 s.
        Assert.Equal(Vector3.zero, bullet.GetComponent<Rigidbody>().velocity);
        Assert.False(bullet.GetComponentInChildren<MeshRenderer>().enabled);
        Transform cube = animal.transform.FindChild("mixamorig:Hips").FindChild("Cube(Clone)");
        Assert.True(cube.gameObject.activeSelf);
        Assert.Equal(animal.transform.position, cube.position);
        Engine.Run(0.5f);
        Assert.True(bullet == null);

        // With Detection true, a second bullet leaves hp at 99.67 yet sets caught again after it
        // was cleared.
        fight.Detection = true;
        animal.AnimalCollider.GetComponent<FishDetection>().caught = false;
        second.gameObject.SendMessage("OnTriggerEnter", animal.GetComponent<Collider>());
        Assert.Equal(99.67f, animal.hp, 3);
        Assert.True(animal.AnimalCollider.GetComponent<FishDetection>().caught);
    }

    [Fact]
    public void BulletIsDestroyedAfterThreeSecondsOrAtOnceByAWall()
    {
        bulletscript missed = Bullet(), walled = Bullet();
        Collider wall = Body("Wall", "Untagged");
        // A collider on the IgnoreWallClipping layer destroys the bullet by the next frame.
        wall.gameObject.layer = LayerMask.NameToLayer("IgnoreWallClipping");
        Engine.Run(Engine.FrameTime);
        walled.gameObject.SendMessage("OnTriggerEnter", wall);
        Engine.Run(Engine.FrameTime);
        Assert.True(walled == null);
        // An untouched bullet lives about 3 s: it is alive at 2.9 s plus two frames and gone 0.1 s
        // later.
        Engine.Run(2.9f);
        Assert.False(missed == null);
        Engine.Run(0.1f);
        Assert.True(missed == null);
    }

    [Fact]
    public void MixedPunchBulletAndArrowHitsStillKill()
    {
        Make<PlayerFight>("3rdPersonController");
        AnimalHealth animal = Animal();
        System.Func<int> killed = Counter(animal.ThisKilled);
        playerpunch fist = Make<playerpunch>("Fist");
        Engine.Run(Engine.FrameTime);

        fist.gameObject.SendMessage("OnTriggerEnter", animal.GetComponent<Collider>());
        // Damage adds up across weapons: the punch's 0.25 gives 99.75, the bullet's 0.33 gives
        // 99.42 and two 50 hp arrows give -0.58, and the kill still fires once.
        Assert.Equal(99.75f, animal.hp);
        Assert.True(animal.GetComponent<Animator>().GetBool("HitToBody"));
        Assert.True(animal.transform.FindChild("bloodSplash").GetComponent<ParticleSystem>().isPlaying);
        Bullet().gameObject.SendMessage("OnTriggerEnter", animal.GetComponent<Collider>());
        Arrow(animal);
        Arrow(animal);
        Assert.True(animal.hp < 0);
        Assert.Equal(1, killed());
        Assert.True(animal.GetComponent<Animator>().GetBool("Death"));
    }

    static CarDamage Car()
    {
        CarDamage car = Make<CarDamage>("Car");
        car.tag = "Vehicle";
        car.gameObject.AddComponent<BoxCollider>();
        car.EnemyHealthIm = Make<Image>("HealthBar");
        return car;
    }

    [Fact]
    public void PunchesWreckACarWithSmokeThenFire()
    {
        CarDamage car = Car();
        System.Func<int> killed = Counter(car.ThisKilled), all = Counter(car.AllKilled), number = Counter(car.NoOfKilled), fire = Counter(car.Fire), smoke = Counter(car.Smoke);
        playerpunch fist = Make<playerpunch>("Fist");
        Engine.Run(Engine.FrameTime);

        for (int punch = 1; punch <= 20; punch++)
        {
            fist.gameObject.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
            // After 10 punches the bar is between 0.4 and 0.5 and smoke follows 1 s later (none at
            // 0.9 s); by 20 punches the bar is 0 and hidden.
            if (punch == 10)
            {
                Assert.InRange(car.EnemyHealthIm.fillAmount, 0.4f, 0.5f);
                Engine.Run(0.9f);
                Assert.Equal(0, smoke());
                Engine.Run(0.1f);
                Assert.Equal(1, smoke());
            }
        }
        Assert.Equal(0, car.EnemyHealthIm.fillAmount);
        Assert.False(car.EnemyHealthIm.enabled);
        // The wrecked car has a Rigidbody of mass 500, and each event fires once.
        Assert.Equal(500, car.GetComponent<Rigidbody>().mass);
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { killed(), all(), number(), fire() });
    }

    [Fact]
    public void DeadCarIsCountedOnce()
    {
        CarDamage car = Car();
        System.Func<int> killed = Counter(car.ThisKilled), fire = Counter(car.Fire);
        Engine.Run(Engine.FrameTime);
        // Two damage coroutines run together, yet the car still dies once, fires once and ends
        // with a single Rigidbody.
        car.StartCoroutine(car.EnemyDamage(1));
        car.StartCoroutine(car.EnemyDamage(0.05f));
        Engine.Run(3);
        Assert.Equal(new[] { 1, 1 }, new[] { killed(), fire() });
        Assert.Single(car.GetComponentsInChildren<Rigidbody>());
    }

    [Fact]
    public void EnemyChasesThePlayerWithinItsBands()
    {
        Animator enemy = Make<Animator>("Enemy");
        enemy.gameObject.AddComponent<Rigidbody>();
        FishDetection detection = Child(enemy, "Detection").AddComponent<FishDetection>();
        detection.Alis = enemy.gameObject;
        detection.Target = Body("Player", "Player").gameObject;
        detection.Target.transform.position = new Vector3(0, 3, 10);
        Engine.Run(Engine.FrameTime);

        // With the target 10 ahead and 3 up, the enemy advances about 1 unit in 1 s and stays at
        // height 0 and level in pitch, without setting EnemyMove.
        detection.gameObject.SendMessage("OnTriggerEnter", detection.Target.GetComponent<Collider>());
        Engine.Run(1);
        Assert.Equal(1, enemy.transform.position.z, 1);
        Assert.Equal(0, enemy.transform.position.y);
        Assert.Equal(0, enemy.transform.eulerAngles.x, 3);
        Assert.False(enemy.GetBool("EnemyMove"));
        // At (3, 0, 4), about 4.2 from the enemy at z 1, EnemyMove turns on and the enemy holds
        // its place.
        detection.Target.transform.position = new Vector3(3, 0, 4);
        Engine.Run(0.1f);
        Assert.True(enemy.GetBool("EnemyMove"));
        Assert.Equal(1, enemy.transform.position.z, 1);
        // At z 40 the target is lost: caught and EnemyMove clear within a frame.
        detection.Target.transform.position = new Vector3(0, 0, 40);
        Engine.Run(Engine.FrameTime);
        Assert.False(detection.caught || enemy.GetBool("EnemyMove"));

        detection.CaughtPlayer();
        Assert.True(detection.caught);
        detection.CaughtFalse();
        Assert.False(detection.caught);
        detection.CaughtPlayer();
        // Setting NotDead false clears caught on the next frame.
        detection.NotDead = false;
        Engine.Run(Engine.FrameTime);
        Assert.False(detection.caught);
    }

    [Fact]
    public void EnemyPunchesBringThePlayerToDeathAndTheGameOverMenu()
    {
        // The hit reaches the HUD through vHUDController.instance; its damage image starts off so
        // the test can see a hit turn it on.
        Make<vHUDController>("HUD").damageImage = Make<Image>("Damage");
        vHUDController.instance.damageImage.enabled = false;
        playerhealth player = Make<playerhealth>("Player");
        player.tag = "Player";
        Collider body = player.gameObject.AddComponent<BoxCollider>();
        player.gameObject.AddComponent<Animator>();
        Slider health = Make<Slider>("Health");
        // maxValue goes first because the Slider clamps value to maxValue, which starts at 1.
        health.maxValue = 100;
        health.value = 100;
        player.Health = health.gameObject;
        PlayerFight fight = Make<PlayerFight>("PlayerFight");
        // Enemies listed in PlayerFight are set to Idle when the player dies.
        fight.Enemies = new GameObject[] { Make<Animator>("Enemy").gameObject };
        player.PlayerFight = fight.gameObject;
        enemypunch hand = Make<enemypunch>("EnemyHand");
        hand.MainChar = player.gameObject;
        System.Func<int> gameOver = Counter(ui.GameOverMenu);
        Engine.Run(Engine.FrameTime);

        // Each enemy punch takes 2 hp and the Slider follows, 100 to 98.
        hand.gameObject.SendMessage("OnTriggerEnter", body);
        Assert.Equal(98, player.hp);
        Assert.Equal(98, health.value);
        Assert.True(vHUDController.instance.damageImage.enabled && vHUDController.instance.damaged);
        // 49 more punches make 50 in all and use up 100 hp, so the player dies and the game over
        // menu opens 3 s later (none at 2.9 s).
        for (int punch = 2; punch <= 50; punch++)
        {
            hand.gameObject.SendMessage("OnTriggerEnter", body);
        }
        Assert.True(player.GetComponent<Animator>().GetBool("DeathPl"));
        Assert.True(fight.Enemies[0].GetComponent<Animator>().GetBool("Idle"));
        Assert.True(player.PlayerDied);
        Engine.Run(2.9f);
        Assert.Equal(0, gameOver());
        Engine.Run(0.1f);
        Assert.Equal(1, gameOver());
    }
}
