/*
 * Cook spot state for one Spot number. ToolId, ActionType, RemainTime, Tool and RushGem raise
 * PropertyChanged only on change. Ingredient ids, WithMagicPowder, LastUpdateTime and CookSpot are
 * plain properties. ToolId and Tool are separate, and nothing here keeps them in step, so each
 * must be set on its own.
 */
using System.Reflection.Emit; 
using System.Linq.Expressions; 
using System.ComponentModel; 

namespace QUARENEX.Business
{
	public class UserCookSpot : INotifyPropertyChanged
	{
		public UserCookSpot()
		{
		}

		public event PropertyChangedEventHandler PropertyChanged;
		public int Spot { get; set;}
		private int _ToolId;

		public int ToolId
		{
			get 
			{
				return _ToolId;
			}
			set 
			{
				if (_ToolId == value) return;
				_ToolId = value;
				this.RaisePropertyChanged("ToolId", PropertyChanged);
			}
		}
			
		public int Ingredient1Id { get; set;}
		public int Ingredient2Id { get; set;}
		private string _ActionType;

		public string ActionType
		{
			get 
			{
				return _ActionType;
			}
			set 
			{
				// String == compares contents, so assigning an equal string from another source
				// raises nothing.
				if (_ActionType == value) return;
				_ActionType = value;
				this.RaisePropertyChanged("ActionType", PropertyChanged);
			}
		}
			
		private int _RemainTime;

		public int RemainTime
		{
			get 
			{
				return _RemainTime;
			}
			set 
			{
				if (_RemainTime == value) return;
				_RemainTime = value;
				this.RaisePropertyChanged("RemainTime", PropertyChanged);
			}
		}

		public bool WithMagicPowder { get; set;}
		// no UI event
		public float LastUpdateTime { get; set;}
		public CookSpot CookSpot { get; set;}
		private Tool _Tool;

		public Tool Tool
		{	
			get 
			{
				return _Tool;
			}
			set 
			{
				// Tool defines no equality operator, so this is a reference check: a different
				// Tool instance with the same fields still notifies.
				if (_Tool == value) return;
				_Tool = value;
				this.RaisePropertyChanged("Tool", PropertyChanged);
			}
		}
			
		private int _RushGem;

		public int RushGem
		{
			get 
			{
				return _RushGem;
			}
			set 
			{
				if (_RushGem == value) return;
				_RushGem = value;
				this.RaisePropertyChanged("RushGem", PropertyChanged);
			}
		}
	}
}
