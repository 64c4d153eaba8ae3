// 对话
namespace Destiny.Game
{
		internal class Dialogue_ShowBigDialog {
			
			/// <summary>
			/// Takes no story and does nothing, so it finishes no step.
			/// </summary>
			public static void Do() {
				// do nothing
			}
		}
}
