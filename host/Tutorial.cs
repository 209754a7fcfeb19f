using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Host.Tables;

namespace Host
{
    /// <summary>
    /// The tutorial's overlay in the match scene: its instruction bar, the buttons each step shows
    /// (wired to its own ActionSwipeListener, which sends the steps' messages to the
    /// TutorialMenuManager beside it) and their pointers. Only in a tutorial match: elsewhere its
    /// ActionSwipeListener would take the HUD's place.
    /// </summary>
    public static partial class Scenes
    {
        static partial void Tutorial()
        {
            if (PrefabsContainer.instance.gameConstants.mode != GameConstants.GameMode.TUTORIAL) return;
            GameObject t = Obj("TutorialManager", tag: "TutorialManager", ui: true);
            ActionSwipeListener actions = t.Add<ActionSwipeListener>(null);
            // The cross-punch and double-punch steps' buttons, their pointers and the close button
            // show only at their step.
            GameObject Step(string name, string method, bool shown = true)
            {
                Button b = Button(t, name, actions, method);
                Obj("Pointer", b.gameObject, active: shown);
                b.gameObject.SetActive(shown);
                return b.gameObject;
            }
            t.Add<TutorialMenuManager>(m =>
            {
                m.InstructionBar = Obj("InstructionBar", t);
                m.instructionLabel = Label(m.InstructionBar, "Instruction");
                m.closeButton = Button(t, "CloseButton", m, "closeButtonCliced").gameObject;
                m.closeButton.SetActive(false);
                m.punchesButton = Step("PunchesButton", "PunchesButton");
                m.kicksButton = Step("KicksButton", "ButtonHook_Left_Right");
                m.cutPunchesButton = Step("CrossButton", "AttackCross", false);
                m.doublePunchButton = Step("DoublePunchButton", "Button_DoublePunch", false);
                m.comboButton = Step("ComboButton", "AttackCombo");
                m.pointer_punchesButton = m.punchesButton.transform.GetChild(0).gameObject;
                m.pointer_kicksButton = m.kicksButton.transform.GetChild(0).gameObject;
                m.pointer_cutPunchesButton = m.cutPunchesButton.transform.GetChild(0).gameObject;
                m.pointer_doublePunchButton = m.doublePunchButton.transform.GetChild(0).gameObject;
                m.pointer_comboButton = m.comboButton.transform.GetChild(0).gameObject;
                m.arrow = Obj("WeaponArrow", t);

                // The bench buttons: each named by the team slot it calls in, as the HUD's are.
                m.switchButton = actions.substituteButton = Obj("SwitchButtons", t);
                BenchButtons(m.switchButton, actions);
                m.pointer_switchButton = Obj("Pointer", m.switchButton);
            });
        }
    }
}
