/*
 * Declares the unique UI-context components that mark or hold the revive panels, so systems can
 * reach each panel through a single context accessor.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Zalvevex;

namespace Zalvevex
{

    // ---------------- UI Components -----------------
    
    [Ui, Unique]
    public class ReviveCountdownPanelComponent : IComponent
    {
        
    }
    
    [Ui, Unique]
    public class RevivePanelComponent : IComponent
    {
        
    }

    [Ui, Unique]
    public class ReviveWaitForUserInputPanelComponent : IComponent
    {
        /// <summary>
        /// Holds the panel itself, so systems can push and pop it without a view lookup.
        /// </summary>
        public Common.GUI.Panel panel;
    }


}
