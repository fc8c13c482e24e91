using UnityEngine;

[System.Serializable]
public enum GameMode
{
	None,
    SinglePlayerGP,
	SinglePlayerSR,
	SinglePlayerTT,
	MultiPlayerTT,
	MultiPlayerGP,
	MultiPlayerSR
};

[System.Serializable]
public enum MenuState
{
	Idle,
	Title,
	Main,
	Options,
	SinglePlayer,
	Loading
};

[System.Serializable]
public enum CurrentTrack
{
    None,
    Track01,
    Track02,
	Track03,
    Track04,
	Track05,
    Track06,
    Track07,
	EndSeq
};
