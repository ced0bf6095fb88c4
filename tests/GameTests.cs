/*
 * Exercises the game scene and small hand-laid towns by loading a scene, stepping the player loop
 * and asserting on components found by name. Tests on scene 1 check the manager's startup wiring
 * and the safe-house stock. The other tests build a town with Lay and the Scenes helpers and
 * follow clients and drivers through timed behaviour. Frames advances 0.25 s per frame by default,
 * so waits are counted as four frames per second.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
    /// <summary>
    /// These are the two material colours the client tests expect: Yellow while an order is ready,
    /// White once a purchase has reset it.
    /// </summary>
    static readonly Color Yellow = new Color(1, 1, 0, 1), White = new Color(1, 1, 1, 1);

    static Color Colour(BaseClient house){
        // Throws if the client's object has no MeshRenderer.
        return house.GetComponent<MeshRenderer>().material.color;
    }

    [Fact]
    public void Manager_starts_every_group(){
        PlayerLoop.LoadScene(1);
        Frames(1);
        Manager manager = Find<Manager>("Manager");
        // The first oClients slot is expected to be empty, which is why Skip(1) leaves it out of
        // the owner and timer check.
        Assert.Null(manager.oClients[0]);
        // Owner and timer go into one tuple, so a client passes only when the manager owns it and
        // its timer has started above zero.
        Assert.All(manager.oClients.Skip(1).Append<BaseClient>(manager.mClients[0]), c => Assert.Equal((manager, true), (c.Owner, c.timer > 0)));
        // One driver is taken from each list; the resource list is read at index 2, so scene 1
        // must hold at least three resource drivers.
        BaseDriver[] drivers = { manager.rDrivers[2], manager.aDrivers[0], manager.dDrivers[0], manager.tDrivers[0], manager.gcDrivers[0], manager.bcDrivers[0] };
        Assert.All(drivers, d => Assert.Equal((manager, 16), (d.Owner, d.wayPoints.Count)));
    }

    [Fact]
    public void Safe_house_stocks_seven_items_of_99(){
        PlayerLoop.LoadScene(1);
        Frames(1);
        SafeHouse stock = Find<Manager>("Manager").safeHouse;
        Assert.Equal(new[]{ "CANDY", "FALSEPAPER", "TREES", "SNOW", "SWORDS", "COOKIES", "GUNS" }, stock.ItemNames);
        // Each expected cost is a unit cost times 99, in ItemNames order; for example, CANDY is 5
        // × 99 = 495.
        Assert.Equal(new[]{ 5, 40, 30, 120, 70, 20, 100 }.Select(cost => cost * 99), stock.Items.Select(i => i.GetCost()));
    }

    [Fact]
    public void Items_cost_and_weigh_by_quantity_and_random_items_are_real(){
        GameItem.Item swords = new GameItem.Item();
        swords.ChooseItem(GameItem.Items.SWORDS, 3);
        // Three swords at 210 and 150 work out to 70 and 50 per unit, and 70 matches the SWORDS
        // unit cost in the stock test.
        Assert.Equal((210, 150f), (swords.GetCost(), swords.GetWeight()));
        // COUNT must never come out of RandomItem; 1000 draws make a reachable COUNT very unlikely
        // to be missed.
        Assert.DoesNotContain(GameItem.Items.COUNT, Enumerable.Range(0, 1000).Select(i => GameItem.RandomItem()));
    }

    [Fact]
    public void Houses_order_after_a_wait_and_again_after_each_purchase(){
        Lay(() => {
            Scenes.Town(4, 10);
            for(int i = 0; i < 16; i++){
                Scenes.House<OneClient>("House " + i, new Vector3(50, 0, i * 5), 1);
            }
            Scenes.House<MultiClient>("Flats", new Vector3(60, 0, 0), 2);
        });
        Frames(1);
        OneClient house = Find<OneClient>("House 0");
        MultiClient flats = Find<MultiClient>("Flats");
        // The lower bound is 4.75, which is 5 less the one 0.25 s frame already run.
        Assert.InRange(house.timer, 4.75f, 20);
        // ClientSpot is private, so reflection reads it. For OneClient it must equal the world
        // position of the house's first child.
        Assert.Equal(house.transform.GetChild(0).position, typeof(OneClient).GetField("ClientSpot", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(house));
        // On MultiClient the field of the same name is an array, and its length matches the 2
        // passed when laying Flats.
        Assert.Equal(2, ((Vector3[])typeof(MultiClient).GetField("ClientSpot", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(flats)).Length);

        // 80 frames is 20 s, the top of the starting timer range, so both clients should have
        // ordered by then.
        Frames(80);
        foreach(BaseClient c in new BaseClient[]{ house, flats }){
            Assert.True(c.Ready);
            Assert.InRange(c.quantity, 1, 99);
            // A ready client shows the full cost of its requested item as Cash and the item type's
            // name as ItemNAME, and turns Yellow.
            Assert.Equal((c.itemRequested.GetCost(), c.itemRequested.GetItemType().ToString(), Yellow), (c.Cash, c.ItemNAME, Colour(c)));
        }

        // The cycle runs three times, so ordering has to restart after every purchase and not only
        // the first.
        for(int order = 0; order < 3; order++){
            // Clearing Ready and setting Purchased stands for a finished delivery; one frame later
            // the house must be White with a new 10 to 17 s wait.
            house.Ready = false;
            house.Purchased = true;
            Frames(1);
            Assert.Equal(White, Colour(house));
            Assert.InRange(house.timer, 10, 17);
            // Quarter-second frames add up exactly to the whole-second wait.
            Frames((int)(house.timer * 4) - 1);
            // With a 12 s timer, 47 frames is 11.75 s and the house is still waiting; the 48th
            // frame makes it Ready.
            Assert.False(house.Ready);
            Frames(1);
            Assert.True(house.Ready);
        }
    }

    [Fact]
    public void Drivers_loop_their_route_and_run_out_of_gas(){
        Lay(() => {
            Scenes.Town(8, 10);
            Scenes.Driver<ResourceDriver>("Drivers", "Courier", Scenes.Around(0, 8, 10), typeof(ClientDetection));
        });
        Frames(1);
        ResourceDriver courier = Find<ResourceDriver>("Courier");
        // Eight waypoints matches the eight points of Town(8, 10).
        Assert.Equal((8, 20), (courier.wayPoints.Count, courier.agent.avoidancePriority));
        // Setting inRoute overrides the status text; the flag is cleared again so the gas loop
        // sees the normal statuses.
        courier.inRoute = true;
        Assert.Equal("In Route", courier.GetStatus());
        courier.inRoute = false;

        int drops = 0;
        // The loop stops on the 17th gas change or after 2000 frames, whichever comes first.
        for(int i = 0; i < 2000 && drops < 17; i++){
            float gas = courier.CurrentGas;
            Frames(1);
            if(courier.CurrentGas != gas){
                drops++;
                // Gas falls 6.25 per change and only when destPoint is a multiple of 4. The 11th
                // drop leaves 31.25 and reads "Low Gas", and the 16th leaves 0 and reads "No Gas".
                Assert.Equal((0, 100 - drops * 6.25f), (courier.destPoint % 4, courier.CurrentGas));
                Assert.Equal(courier.CurrentGas <= 0 ? "No Gas" : courier.CurrentGas <= 35 ? "Low Gas" : "Roaming", courier.GetStatus());
            }
        }
        // A 17th drop, to -6.25, is still expected, so gas keeps falling once it reaches zero.
        Assert.Equal(17, drops);
    }

    [Fact]
    public void Couriers_fill_a_ready_order_once_and_stop_five_seconds(){
        Lay(() => {
            Scenes.Town(8, 10);
            Scenes.House<OneClient>("House", Scenes.Around(2, 8, 13), 1);
            Scenes.Driver<ResourceDriver>("Drivers", "Courier", Scenes.Around(6, 8, 10), typeof(ClientDetection));
            Scenes.Driver<AttackDriver>("Attackers", "Raider", Scenes.Around(4, 8, 10), typeof(ClientDetection));
        });
        Frames(1);
        OneClient house = Find<OneClient>("House");
        ResourceDriver courier = Find<ResourceDriver>("Courier");
        AttackDriver raider = Find<AttackDriver>("Raider");
        // The courier is held still until the house has an order, so it cannot arrive first.
        courier.agent.isStopped = true;
        for(int i = 0; i < 100 && !house.Ready; i++){
            Frames(1);
        }
        // The raider is placed on the ready house. One frame later the order must still stand and
        // the raider must hold no cash.
        raider.transform.position = house.transform.position;
        Frames(1);
        Assert.True(house.Ready);
        Assert.Equal(0, raider.Cash);

        courier.agent.isStopped = false;
        for(int i = 0; i < 400 && courier.Deliveries == 0; i++){
            Frames(1);
        }
        // The courier takes exactly the house's Cash and is marked Arrived, and its clients list
        // holds only that house.
        Assert.Equal((house.Cash, true), (courier.Cash, courier.Arrived));
        Assert.Equal(new BaseClient[]{ house }, courier.clients);
        Frames(16);
        // Four seconds after the delivery the courier is still stopped, has one delivery, and the
        // house is reset to unpurchased and White.
        Assert.Equal((1, true, false, White), (courier.Deliveries, courier.agent.isStopped, house.Purchased, Colour(house)));
        Frames(5);
        // Five more frames make 5.25 s, past the five-second stop, so the courier moves again.
        Assert.False(courier.agent.isStopped);
    }

    [Fact]
    public void Attackers_and_defenders_take_their_routes(){
        Lay(() => {
            Scenes.Town(8, 10);
            Scenes.Driver<AttackDriver>("Attackers", "Raider", Scenes.Around(0, 8, 10), typeof(ClientDetection));
            Scenes.Driver<DefenseDriver>("Defenders", "Guard", Scenes.Around(4, 8, 10), typeof(ClientDetection));
        });
        Frames(1);
        AttackDriver raider = Find<AttackDriver>("Raider");
        DefenseDriver guard = Find<DefenseDriver>("Guard");
        // Each role has its own avoidance priority: resource 20, attacker 19, defender 18.
        Assert.Equal((BaseDriver.DriverType.ATTACKER, 2.5f, 19), (raider.type, raider.agent.speed, raider.agent.avoidancePriority));
        Assert.Equal((BaseDriver.DriverType.DEFENDER, 18), (guard.type, guard.agent.avoidancePriority));
        Vector3 raiderAt = raider.transform.position, guardAt = guard.transform.position;
        // Eight frames is 2 s, enough for both to leave their starting points.
        Frames(8);
        Assert.NotEqual(raiderAt, raider.transform.position);
        Assert.NotEqual(guardAt, guard.transform.position);
    }

    [Fact]
    public void Traffic_stops_while_a_driver_is_in_front(){
        Lay(() => {
            Scenes.Town(4, 100);
            Scenes.Driver<TrafficDriver>("Traffic", "Car", Scenes.Around(0, 4, 100), typeof(FrontTrigger));
            // Other is a bare BaseDriver with a Collider, parked 50 units above the road where it
            // cannot trigger the car.
            Scenes.Make("Other", null, new Vector3(0, 50, 0), typeof(BaseDriver), typeof(Collider));
        });
        Frames(5);
        TrafficDriver car = Find<TrafficDriver>("Car");
        Assert.NotEqual(Scenes.Around(0, 4, 100), car.transform.position);
        Transform other = GameObject.Find("Other").transform;
        // Moving Other onto the car puts a driver in its FrontTrigger, and the car's position must
        // then stay fixed for four frames.
        other.position = car.transform.position;
        Frames(1);
        Vector3 stoppedAt = car.transform.position;
        Frames(4);
        Assert.Equal(stoppedAt, car.transform.position);

        other.position = new Vector3(0, 50, 0);
        Frames(1);
        // Once Other leaves, the car resumes within one frame.
        Assert.False(car.agent.isStopped);

        // With OtherAffect set, the same overlap no longer stops the car.
        car.OtherAffect = true;
        other.position = car.transform.position;
        Frames(1);
        Assert.False(car.agent.isStopped);
    }

    [Fact]
    public void Cops_are_started_and_drive_their_routes(){
        Lay(() => {
            Scenes.Town(8, 10);
            Scenes.Driver<GoodCopDriver>("GoodCops", "Good cop", Scenes.Around(0, 8, 10), typeof(ClientDetection));
            Scenes.Driver<BadCopDriver>("BadCops", "Bad cop", Scenes.Around(4, 8, 10), typeof(ClientDetection));
        });
        Frames(1);
        Manager manager = Find<Manager>("Manager");
        BaseDriver[] cops = { manager.gcDrivers[0], manager.bcDrivers[0] };
        Vector3[] at = cops.Select(c => c.transform.position).ToArray();
        Frames(8);
        // Both cops belong to the manager and take the eight town waypoints.
        Assert.All(cops, c => Assert.Equal((manager, 8), (c.Owner, c.wayPoints.Count)));
        // Zip pairs each cop (First) with its starting position (Second).
        Assert.All(cops.Zip(at), c => Assert.NotEqual(c.Second, c.First.transform.position));
    }
}
