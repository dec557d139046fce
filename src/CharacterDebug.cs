/*
 * Copies the Character on the same object into UI fields every frame, in the editor as well as in
 * play mode, and renames the object to >>>> followed by the character's name.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class CharacterDebug : MonoBehaviour 
{
    Character character;

    public Image avatar;
    public Text nameText;
    public Text ageText;
    public Text yearsAugementedText;
    public Text augmentationsText;

    void Awake()
    {
        // Fetched once, so Update needs a Character on this same object.
        character = GetComponent<Character>();
    }

    void Update()
    {
        avatar.sprite = character.avatar;
        nameText.text = character.CharacterName;
        ageText.text = character.Age + string.Empty;
        yearsAugementedText.text = character.yearsAugmented + string.Empty;
        // The augmentation text is rebuilt from empty each frame: each pair prints organ, then
        // model, then a blank line, the same layout ChatController uses for its profile.
        augmentationsText.text = string.Empty;
        augmentationsText.text += character.aug1_Organ + '\n';
        augmentationsText.text += character.aug1_Model + '\n' + '\n';

        augmentationsText.text += character.aug2_Organ + '\n';
        augmentationsText.text += character.aug2_Model + '\n' + '\n';

        augmentationsText.text += character.aug3_Organ + '\n';
        augmentationsText.text += character.aug3_Model + '\n' + '\n';

        augmentationsText.text += character.aug4_Organ + '\n';
        augmentationsText.text += character.aug4_Model + '\n' + '\n';

        gameObject.name = ">>>> " + nameText.text + string.Empty;
    }
}
