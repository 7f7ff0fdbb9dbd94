/*
 * A menu option whose choice list follows another node's selection. It builds one hidden MenuNode
 * per choice list, and each time the other node scrolls it swaps in the list at the new index.
 */
using System;
using System.Collections.Generic;

namespace RangerWars
{
    class DependantMenuNode : MenuNode
    {
        private List<MenuNode> variableNodes;
        private int ActiveNodeIndex
        {
            set
            {
                // This shares the chosen node's list and takes its index, so the shown entries
                // change at once without copying.
                this.values = variableNodes[value].values;
                currentIndex = variableNodes[value].currentIndex;
            }
        }

        public DependantMenuNode(Microsoft.Xna.Framework.Vector2 position, MenuNode DependancyNode, params List<string>[] variableNodeParam) 
            : base(position, variableNodeParam[0])
        {
            // The other node needs exactly one choice list per option, because its index picks the
            // list.
            if (DependancyNode.values.Count != variableNodeParam.Length)
            {
                throw new Exception("A DependantMenuNode must have a number of variableNodeParam equal to the DependantNode's options");
            }
            DependancyNode.MenuNodeChanged += new MenuNode.ChangedEvent(DependantNode_MenuNodeChanged);

            variableNodes = new List<MenuNode>();
            foreach (List<string> nodeParam in variableNodeParam)
            {
                variableNodes.Add(new MenuNode(position, nodeParam));
            }

        }

        private void DependantNode_MenuNodeChanged(ChangedEventArgs e, object sender)
        {
            this.ActiveNodeIndex = e.Index;
        }
    }
}
