/*
 * A singly linked list of popups. enQueueObject keeps it sorted by ascending priority, while push
 * always inserts at the head with priority 0. The pop methods remove from the front, and
 * popNextNode removes the second node.
 */
using UnityEngine;




internal class QueueNode
{
    public float priority;
    public QueueNode next;
    public SCBasePopUp object1;

    public QueueNode(SCBasePopUp popUp, float priority)
    {
        this.object1 = popUp;
        this.priority = priority;
        this.next = null;
    }
}
public class SCPopUpContainer 
{
    private QueueNode head;
    private int count;
    public SCPopUpContainer() : base()
    {
        count = 0;
        head = null;
    }

    public SCBasePopUp getHead() {
        // This throws when the list is empty, so check getCount() > 0 first.
        return head.object1;
    }
    
    public SCBasePopUp pop()
    {
        QueueNode node = head;
        head = head.next;
        SCBasePopUp popUp = node.object1;
        count--;
        return popUp;
    }
    public SCBasePopUp popNextNode() 
    {
        // This needs at least two nodes: it unlinks head.next and leaves the head in place.
        QueueNode node = head.next;
        head.next = node.next;
        SCBasePopUp popUp = node.object1;
        count--;
        
        return popUp;
    }

    public int getCount()
    {
		return count;
    }

    /// <summary>
    /// This behaves the same as pop.
    /// </summary>
    public SCBasePopUp deQueueObjectR()
    {
        QueueNode node = head;
        SCBasePopUp popUp = node.object1;
        head = head.next;

        count--;
        return popUp;
    }

    public void push(SCBasePopUp object1)
    {
        QueueNode nNode = new QueueNode(object1, 0);
        count++;

        if (head == null)
        {
            head = nNode;
        }
        else
        {
            nNode.next = head;
            head = nNode;
        }
    }

    public void enQueueObject(SCBasePopUp popUp, float priority)
    {
        QueueNode nNode = new QueueNode(popUp, priority);
        count++;

        if (head == null)
        {
            head = nNode;
        }
        else
        {
            // The strict comparisons place a new node after existing nodes of equal priority. For
            // priorities 1 and 3, adding another 3 goes last, and adding 2 goes between them.
            if (nNode.priority < head.priority)
            {
                nNode.next = head;
                head = nNode;
                return;
            }
            QueueNode node = head;
            while (node.next!=null)
            {
                if (node.next.priority > nNode.priority)
                {
                    nNode.next = node.next;
                    node.next = nNode;
                    return;
                }
                node = node.next;
            }

            node.next = nNode;
            

        }
    }

}
