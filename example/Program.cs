// Starts the game: the menu, then story level 1 played as a player does, printing what the screens
// show at each step. Progress is saved in PlayerPrefs.json in the working folder.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// Each Engine.Step advances the game by this many seconds. The drive loop also scales the truck's
// movement by it, so 25 * 0.02 moves the truck at most 0.5 units per step.
const float Frame = 0.02f;
Scenes.Register();
SceneManager.LoadScene("menu");
Engine.Step(Frame);
Engine.Step(Frame);
MenuController menu = Scenes.Find<MenuController>("Menu");
System.Console.WriteLine("Menu: gold " + PlayerData.Gold);

// Click fires only an interactable button. The Story listener built in Scenes sets the story mode,
// then calls OnSceneChonsen with "game".
Scenes.Click("Story");
// The list shows which of the thirty level buttons the menu has made interactable from the save.
System.Console.WriteLine("Story levels open: " + string.Join(", ", menu.lvl_buttons.Where(b => b.interactable).Select(b => b.name)));
// The Level1 listener calls LoadLevel(1), then OnLevelButtonClick. While the button is locked, the
// click does nothing.
Scenes.Click("Level1");
Engine.Step(Frame);
GarageMenu garage = menu.gm;
System.Console.WriteLine("Garage: " + garage.CostText.text.Trim() + " | " + garage.EngineText.text + " | " + garage.BreaksText.text + " | " + garage.TiresText.text);

// Buy runs GarageMenu.ClickButtonBuy. Two steps follow before GameManager.instance and the task
// text are read.
Scenes.Click("Buy");
Engine.Step(Frame);
Engine.Step(Frame);
GameManager game = GameManager.instance;
System.Console.WriteLine("Task: " + Scenes.Find<UnityEngine.UI.Text>("TaskText").text.Replace("\n", " / "));
System.Console.WriteLine("Truck: " + game.playerCar.type + ", money " + game.moneyText.text);

Transform truck = game.playerTransform;
Task task = game.taskController.currentTask;
bool inZone = false;
// MoveTowards never overshoots, so each step brings the truck up to 0.5 units closer until it is
// within 1 unit of the goal.
while (Vector3.Distance(truck.position, task.position.position) > 1)
{
    truck.position = Vector3.MoveTowards(truck.position, task.position.position, 25 * Frame);
    Engine.Step(Frame);
    // The trigger message is sent by hand, once: on the first step the truck is inside
    // task.radius, which Scenes.Tasks sets to 10.
    if (!inZone && Vector3.Distance(truck.position, task.position.position) < task.radius)
    {
        inZone = true;
        game.taskController.gameObject.SendMessage("OnTriggerEnter", truck.GetComponent<Collider>());
        System.Console.WriteLine("In the goal zone at " + truck.position + ", arrow shown: " + game.taskController.arrow.gameObject.activeSelf);
    }
}
// At the goal, the Finish object's trigger is sent the same way. The reward text and the saved
// gold and highest story level are then printed.
Scenes.Find<FinishMission>("Finish").gameObject.SendMessage("OnTriggerEnter", truck.GetComponent<Collider>());
System.Console.WriteLine("Win screen: reward " + game.winMenu.rewardText.text);
System.Console.WriteLine("Saved: gold " + PlayerData.Gold + ", highest story level " + PlayerData.highestLevelStory);
