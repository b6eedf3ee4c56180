/*
 * Builds a list of tasks, each carrying its own list of child tasks. A task start tag creates a
 * Task and a fresh ChildTaskList. Each child_task_info start creates a ChildTask, which its
 * closing tag fills and appends to that list. The closing task tag copies the task fields,
 * attaches the list and appends the task to TaskList. So child_task_info elements must sit inside
 * a task.
 */
using UnityEngine;
using Mono.Xml;
using System.Collections.Generic;
namespace Mono.Xml
{
	internal class GameTaskHandler : SmallXmlParser.IContentHandler {
		public string TaskName ;
		public string TaskID;
		public int TaskLevel;
		public string TaskDescription;
		public string ItemID;
		public int Item_number;
		
		public Task task;
		public Item item;
		public ChildTask childTask;
		public List<Task >TaskList=new List<Task>();
		/// <summary>
		/// Replaced at every task start, so each Task keeps its own list. A child_task_info closing
		/// before any task start would find this null.
		/// </summary>
		public List<ChildTask> ChildTaskList;
		
		public string ChildTaskID;
		public string ChildTaskDescription;
		public int ChildTask_ItemNumber;
		public string ChildTask_ItemID;
		
		string tempName;
		public void OnStartParsing (SmallXmlParser parser)
		{

			
		}
		public void OnEndParsing (SmallXmlParser parser)
		{

		}
		
		public void OnStartElement(string name,SmallXmlParser.IAttrList attrs)
		{
			if(name=="task")
			{
				task=new Task();
				// A new list is needed here because the previous task keeps a reference to its
				// list, not a copy.
				ChildTaskList=new List<ChildTask>();
			}
			if(name=="child_task_info")
			{
				childTask =new ChildTask ();
			}
			tempName=name;
		}
		public  void OnEndElement(string name)
		{
			if(name=="task")
			{
				task.TaskName=TaskName;
				task.TaskID=TaskID;
				task.TaskLevel=TaskLevel;
				task.TaskDescription=TaskDescription;
				task.item_id=ItemID;
				task.item_number=Item_number;
				// Child tasks closed before this point are already in the list. The Task stores
				// this same list object.
				task.ChildTask_List=ChildTaskList;
				TaskList.Add(task);
			}
			if(name=="child_task_info")
			{
				childTask.ID=ChildTaskID;
				childTask.Description=ChildTaskDescription;
				childTask.ItemID=ChildTask_ItemID;
				childTask.ItemNumeble=ChildTask_ItemNumber;
				ChildTaskList.Add(childTask);
			}
			// Resetting the tag name stops text between elements from matching a branch in
			// OnChars.
			tempName=string.Empty;
		}
		public void OnChars(string s)
		{
			if(tempName=="task_id")
			{
				TaskID =s;
			}
			if(tempName=="task_name")
			{
				TaskName=s;
			}
			if(tempName=="task_description")
			{
				TaskDescription=s;
			}
			if(tempName=="task_level")
			{
				int.TryParse(s,out TaskLevel);
			}
			if(tempName=="item_id")
			{
				ItemID=s;
			}
			if(tempName=="item_number")
			{
				int.TryParse(s,out Item_number);
			}
			if(tempName=="child_task_id")
			{
				ChildTaskID=s;
			}
			if(tempName=="child_task_description")
			{
				ChildTaskDescription=s;
			}
			if(tempName=="child_task_itemid")
			{
				ChildTask_ItemID=s;
			}
			if(tempName=="child_task_item_number")
			{
				int.TryParse(s,out ChildTask_ItemNumber);
			}
		}
		public  void OnIgnorableWhitespace(string s) {}
		public  void OnProcessingInstruction(string name, string text) {}
	}
}
