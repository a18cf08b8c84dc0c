using UnityEngine;

/// <summary>
/// Crib where Baby Bro can be placed, and where the player says goodbye to him on the last quest.
/// </summary>
public class Crib : Furniture
{
    public override void InteractWith()
    {
        base.InteractWith();

        //Carrying Bro, Put Bro In Crib
        if (Player.instance.HasStatusEffect<CarryingBro>())
        {
            ChoiceBox.instance.DisplayChoice("Place Baby Bro in crib?", new ChoiceBox.ChoiceOption[] { new ChoiceBox.ChoiceOption("Yes", PutBroInCrib), new
                                ChoiceBox.ChoiceOption("No", null)}, true);
        }

        //Saying goodbyes told to say goodbye to bro
        else if (QuestManager.instance.GetQuestByName("Saying My Goodbyes").CurrState == QuestState.InProgress)
        {
            DialogManager.instance.DisplayDialog("byeBro", new Actor[] { Player.instance }, false, SaidGoodBye, true);
        }
        //Just explore crib dialog
        else
        {
            DialogManager.instance.DisplayDialog("myOldCrib", new Actor[] { Player.instance }, false, null, true);
        }

    }

    // Put Bro In Crib, Called From Crib Object when we and bro are gose to crib
    private void PutBroInCrib()
    {
        CarryingBro tempCarry = Player.instance.GetStatusEffect<CarryingBro>();

        //Make bro sit in the crib
        Player.instance.RemoveStatusEffect(tempCarry);

        //Move bro over
        BabyBro.instance.InstantlyMoveToNewRoom(this.parentRoom.GetRoomName());
        BabyBro.instance.gameObject.SetActive(true);
        // Bro is placed 0.35 units above the crib collider centre and is given the crib renderer.
        BabyBro.instance.PlaceInCrib(GetColliderCenterWorldPosition() + new Vector3(0, 0.35f, 0), theRenderer);

        //Update quest
        QuestManager.instance.CompleteObjective("Helping Out Around The House", "ComfortBro");

    }

    //Called during the say good bye mission, says good bye to baby
    private void SaidGoodBye()
    {
        //Update quest
        QuestManager.instance.CompleteObjective("Saying My Goodbyes", "GoodbyeToBabyBro");
    }

}
