/*
 * Holds one mission row's UI references and claims its reward on click. It records the mission
 * content and parses the coin and XP texts, then adds the XP value through AddGem and the coins
 * through AddCoin. Finally it marks the mission finished in the database, decrements the mission
 * counter and sets GameManage._isClaim.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionInfo : MonoBehaviour {

    public Text txtMissionName;
    public Text txtMissionContent;
    public Text txtCoins;
    public Text txtXP;
    public Image imgComplete;
    public Button btnClaim_On, btnClaim_Off;

	public void ClaimMission () {
	
	}

    public void OnClick()
    {
        Database.ConnectDB();
        Debug.Log("what's Name Missios :" + txtMissionContent.text + ":");
        GameConstan.isSaveSomeThing(txtMissionContent.text);

		// MisionManage writes these texts from integer columns, so parsing returns the same
		// values.
		int inGold = int.Parse(txtCoins.text);
		int inXP = int.Parse(txtXP.text);

		GameConstan.AddGem(inXP);
		// da them cac de nghi dap thuong o day 
		GameConstan.AddCoin(inGold);
		Database.update_isFinishMission(txtMissionContent.text);

        // Balances the +1 that MisionManage adds when it first counts the mission as reached.
        GameConstan.setNumberMission(-1);

        GameManage._isClaim = true;
    }

    
}
