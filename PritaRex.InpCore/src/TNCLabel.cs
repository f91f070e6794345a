/*
 * Labels that mark positions inside an NC code storage, addressed by fragment number and offset.
 * Boundary labels store no position: each read returns the storage's current start or end, and
 * snap and dispose calls do nothing. Floating labels keep a position that is set through
 * SetPosition and start in left snap mode. Changing their snap mode asks the storage to recheck
 * them, and disposing them unregisters them from the storage.
 */
using PritaRex.SCPostprocessor;
using System;

namespace PritaRex.InpCore
{
	//Класс, описывающий позицию в некотором хранилище NC-кода
	struct TNCStoragePos
	{
		public UInt32 Fragment;
		public UInt32 Offset;

		public TNCStoragePos(UInt32 fragment, UInt32 offset)
		{
			Fragment = fragment;
			Offset = offset;
		}
	}

	abstract class TNCLabel : INCLabel, IDisposable
	{
		public TNCLabel(TNCStorage Storage)
		{
			this.Storage = Storage;
		}

		/// <summary>
		/// The protected setter lets a floating label drop its storage reference on disposal.
		/// </summary>
		public TNCStorage Storage { get; protected set; }
		// Позиция на метке
		public abstract TNCStoragePos Position { get; }

		// Метод привязки к ближайшей левой границе элемента
		public abstract void SnapToLeft();

		// Метод привязки к ближайшей правой границе элемента
		public abstract void SnapToRight();

		// Режим привязки метки
		public abstract NCLabelSnapMode SnapMode { get; set; }

		// Комментарий для нужд пользователя
		public string Comment { get; set; }

		// ID/Name/whatever scripters need
		public object Data { get; set; }

		public abstract void Dispose();
	}

	class TBoundaryNCLabel : TNCLabel
	{
		public TBoundaryNCLabel(TNCStorage Storage, bool isStart) : base(Storage)
		{
			IsStart = isStart;
		}

		public bool IsStart { get; private set; }

		public override TNCStoragePos Position
		{
			get
			{
				// Read on every access, so the label follows the storage bounds as they change.
				if (IsStart)
					return Storage.StorageStartPos;
				else
					return Storage.StorageEndPos;
			}
		}

		public override NCLabelSnapMode SnapMode
		{
			get
			{
				// The mode follows from which end the label marks, and assignments are discarded.
				return IsStart ? NCLabelSnapMode.nclsmLeft : NCLabelSnapMode.nclsmRight;
			}
			set
			{ }
		}

		public override void SnapToLeft()
		{ }

		public override void SnapToRight()
		{ }

		public override void Dispose()
		{ }
	}

	class TFloatingNCLabel : TNCLabel
	{
		private TNCStoragePos fPosition;

		public TFloatingNCLabel(TNCStorage Storage, TNCStoragePos pos) : base(Storage)
		{
			fPosition = pos;
			// The auto-property setter is plain, so setting the mode here does not call
			// CheckLabelSnap.
			SnapMode = NCLabelSnapMode.nclsmLeft;
		}

		public override TNCStoragePos Position { get => fPosition; }

		public void SetPosition(TNCStoragePos value)
		{
			fPosition = value;
		}

		public override NCLabelSnapMode SnapMode { get; set; }

		public override void SnapToLeft()
		{
			SnapMode = NCLabelSnapMode.nclsmLeft;
			// The mode is set before the check, so the storage sees the new mode.
			Storage.CheckLabelSnap(this);
		}

		public override void SnapToRight()
		{
			SnapMode = NCLabelSnapMode.nclsmRight;
			Storage.CheckLabelSnap(this);
		}

		public override void Dispose()
		{
			// Nulling Storage after removal makes a second Dispose a no-op through the
			// null-conditional.
			Storage?.RemoveLabel(this);
			Storage = null;
		}

	}
}
