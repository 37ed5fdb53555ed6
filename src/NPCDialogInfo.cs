/*
 * Dialog entry made of a speaker name, a line of text and the player's answer, linked through
 * nextDialog to the following entry.
 */
using UnityEngine;

public class NPCDialogInfo : DBItem {
	public string SpeakerName;

	[TextArea(4,6)]
	public string Text;

	[TextArea(1,2)]
	public string MyAnswer;

	public NPCDialogInfo nextDialog;
}
