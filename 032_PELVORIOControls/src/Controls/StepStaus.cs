/*
 * Three ordered step states: Waiting, Processing, Finished (values 0, 1, 2).
 */
using System.Windows;
using System.Windows.Controls;

namespace PELVORIO.Controls.Controls
{
	public enum StepStaus
    {
		Waiting,
		Processing,
		Finished
    }
}
