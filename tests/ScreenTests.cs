/*
 * Loads game scene 1, runs one frame, then finds the manager, HUD and "Courier 2" for tests of
 * selection, HUD text, cash collection, panels and the camera rig. Click selects through a single
 * frame with the object under the pointer, so every selection takes effect before the assertions
 * that follow it.
 */
using UnityEngine;
using Xunit;

public class ScreenTests : Play
{
    readonly Manager manager;
    readonly HUDManager hud;
    readonly ResourceDriver courier;

    public ScreenTests(){
        PlayerLoop.LoadScene(1);
        Frames(1);
        manager = Find<Manager>("Manager");
        hud = Find<HUDManager>("HUD");
        courier = Find<ResourceDriver>("Courier 2");
    }

    [Fact]
    public void A_click_selects_one_driver_or_house_at_a_time(){
        Click(courier.gameObject);
        Assert.True(courier.Selected);
        Assert.Equal(courier.gameObject, manager.SelectedDriver);

        OneClient house = Find<OneClient>("House 1");
        Click(house.gameObject);
        // Selecting the house clears the courier, and the manager's SelectedDriver field then
        // holds the house.
        Assert.Equal((true, false), (house.Selected, courier.Selected));
        Assert.Equal(house.gameObject, manager.SelectedDriver);
    }

    [Fact]
    public void HUD_shows_cash_score_and_the_selected_driver(){
        Click(GameObject.Find("House 1"));
        // With a house selected, the driver name, type and status are blank.
        Assert.Equal(("", "", ""), (hud.Name.text, hud.Type.text, hud.Status.text));

        manager.ManagerCash = 70;
        manager.rDrivers[0].Deliveries = 2;
        courier.Deliveries = 3;
        Click(courier.gameObject);
        // Score adds deliveries across drivers: 2 from rDrivers[0] plus 3 from the courier gives
        // 5.
        Assert.Equal(("70", "5", 5), (hud.Cash.text, hud.Score.text, manager.ManagerScore));
        Assert.Equal(("Courier 2", "RESOURCE", "Roaming"), (hud.Name.text, hud.Type.text, hud.Status.text));
    }

    [Fact]
    public void Collect_moves_the_selected_drivers_cash(){
        courier.Cash = 120;
        hud.CollectButton();
        // With nothing selected, collecting moves no cash.
        Assert.Equal((0, 120), (manager.ManagerCash, courier.Cash));

        Click(courier.gameObject);
        hud.CollectButton();
        Assert.Equal((120, 0), (manager.ManagerCash, courier.Cash));
    }

    [Fact]
    public void Panels_start_hidden_and_toggle(){
        Assert.False(hud.CopsPanel.activeInHierarchy || hud.StorePanel.activeInHierarchy);
        // Each call flips its panel, so a second ActivateCopPanel hides it.
        hud.ActivateCopPanel();
        hud.ActivateStorePanel();
        Assert.True(hud.CopsPanel.activeInHierarchy && hud.StorePanel.activeInHierarchy);
        hud.ActivateCopPanel();
        Assert.False(hud.CopsPanel.activeInHierarchy);
    }

    [Fact]
    public void Camera_turns_pitches_within_45_and_moves_at_most_18_until_a_right_click(){
        Transform rig = GameObject.Find("Camera rig").transform, camera = GameObject.Find("Camera").transform;
        Input.axes["Mouse X"] = 1;
        // Mouse Y of 10 overshoots the pitch limit, which clamps to -45.
        Input.axes["Mouse Y"] = 10;
        Input.axes["Horizontal"] = Input.axes["Vertical"] = 1;
        Vector3 from = rig.position;
        // A one-second frame, so the axis values act for a whole second.
        Frames(1, 1);
        Assert.Equal((10f, -45f), (rig.localEulerAngles.y, camera.localEulerAngles.x));
        Vector3 moved = rig.position - from;
        // 18 units to the front right, turned 10 degrees.
        Assert.Equal(14.75, moved.x, 0.01);
        // Front right is 45 degrees; turned 10 more it is 55, and 18·sin 55 ≈ 14.75 and 18·cos 55
        // ≈ 10.33.
        Assert.Equal(10.33, moved.z, 0.01);
        // While the camera is steering, the cursor is hidden and locked.
        Assert.Equal((false, CursorLockMode.Locked), (Cursor.visible, Cursor.lockState));

        Input.buttonsDown.Add(1);
        Frames(1, 1);
        // The position is taken after the right-click frame, so only the frames that follow must
        // show no movement.
        from = rig.position;
        Frames(1, 1);
        Assert.Equal(from, rig.position);
        // After a right click the rig stays put and the cursor is visible and free.
        Assert.Equal((true, CursorLockMode.None), (Cursor.visible, Cursor.lockState));

        // A second right click turns movement back on.
        Input.buttonsDown.Add(1);
        Frames(2, 1);
        Assert.NotEqual(from, rig.position);
    }
}
