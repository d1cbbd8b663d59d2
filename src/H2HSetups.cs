/*
 * Serializable bundle of the head-to-head setup screen's car, paint, pitch, timer and ball
 * sprites, car labels and player selection objects; the empty constructor leaves every field null
 * until assigned.
 */
using UnityEngine;

[System.Serializable]
public class H2HSetups
{
    public UISprite player1CarSprite;
    public UISprite player2CarSprite;
    public UISprite settingsCarSprite;
    public UISprite settingsPaintSprite;
    public UILabel player1CarLable;
    public UILabel player2CarLable;
    public UISprite selectPitchSprite;
    public UISprite TimerSprite;
    public UISprite BallSprite;
    public GameObject Player1Select;
    public GameObject Player2Select;
	
    public H2HSetups()
    {
    }
}
