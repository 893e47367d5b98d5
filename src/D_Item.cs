/*
 * A Section holds a run of text lines with optional dub clips and branch targets, and D_Item walks
 * the sections line by line for UI_Control. GetCurrentText advances currentText, plays the
 * matching dub and returns the line. Past the end it returns an empty string, or, if the section
 * needs options, opens a two- or three-choice popup. SayYes, SayNo or Say3 then jumps to the
 * section index stored in options.
 */
using UnityEngine;

[System.Serializable]
public class Section
{
    [TextArea]
    public string[] texts;
    public bool needsOptions;
    public int[] options;
    public AudioClip[] dub;
}

public class D_Item : MonoBehaviour
{
    public UI_Control ui;
    /// <summary>
    /// currentText counts the lines already shown, so the line returned is texts[currentText - 1].
    /// </summary>
    public int currentSection = 0, currentText = 0;
    public Section[] Sections;
    bool canContinue = true;
    public string GetCurrentText()
    {
        if (!canContinue)
        {
            return Sections[currentSection].texts[currentText - 1];
        }
        currentText++;
        if (currentText > Sections[currentSection].texts.Length)
        {
            if (Sections[currentSection].needsOptions)
            {
                canContinue = false;
                // Stays on the last line while the choice waits, so the section does not count as
                // finished and that line is the one returned again.
                currentText--;
                // More than two options opens the three-choice popup, and two or fewer opens the
                // two-choice one.
                if(Sections[currentSection].options.Length > 2)
                {
                    ui.popUp3Options.SetActive(true);
                }
                else
                {
                    ui.popUpOptions.SetActive(true);
                }  
            }
            return "";
        }

        // Dub clips are indexed alongside texts, so a non-empty dub array needs one clip per line.
        if(Sections[currentSection].dub.Length != 0)
        AudioManager.Instance.PlayDialogues(Sections[currentSection].dub[currentText-1]);

        return Sections[currentSection].texts[currentText-1];
    }
    public void ReturnToZero()
    {
        AudioManager.Instance.StopDialogues();
        canContinue = true;
        currentSection = 0;
        currentText = 0;                        
    }

    public void SayYes()
    {
        ui.popUpOptions.SetActive(false);
        ui.popUp3Options.SetActive(false);
        canContinue = true;
        currentText = 0; 
        // options[0], [1] and [2] hold the section indices to jump to. Zeroing currentText first
        // makes GetCurrentText return that section's first line.
        currentSection = Sections[currentSection].options[0];
        ui.ShowText(GetCurrentText(), isShadow);        
    }
    public void SayNo()
    {
        ui.popUpOptions.SetActive(false);
        ui.popUp3Options.SetActive(false);
        canContinue = true;
        currentText = 0;          
        currentSection = Sections[currentSection].options[1];
        ui.ShowText(GetCurrentText(), isShadow); 
    }

        public void Say3()
    {
        ui.popUp3Options.SetActive(false);
        canContinue = true;
        currentText = 0;          
        currentSection = Sections[currentSection].options[2];
        ui.ShowText(GetCurrentText(), isShadow); 
    }

    public void NextSection()
    {
        this.currentText = 0;          
        this.currentSection++;
        // Each call flips isShadow, so the flag passed to ShowText alternates between consecutive
        // sections.
        this.isShadow = !isShadow;
        ui.ShowText(GetCurrentText(), isShadow); 
    }  

    public bool isShadow;
}
