using System.Threading.Tasks;
using Android.App;
using Android.Content;

namespace GarveLor.Droid
{
    /// <summary>
    /// An Android alert dialog that can be awaited: each button given (not NONE) is labelled with
    /// its result and closes the dialog with it.
    /// </summary>
    public class Show_Dialog_Inner
    {
        /// <summary>
        /// NONE means no button; YES and NO also serve as the button labels, through ToString.
        /// </summary>
        public enum MessageResult
        {
            NONE,
            YES,
            NO
        }

        private readonly Context _contesto;

        public Show_Dialog_Inner(Context contesto)
        {
            _contesto = contesto;
        }

        /// <summary>
        /// Only a button tap completes the task; closing the dialog any other way sets no result.
        /// With all three buttons NONE, no tap can complete it.
        /// </summary>
        public Task<MessageResult> ShowDialog(string titolo, string messaggio, bool annullabile, bool sfondoInvertito,
            MessageResult pulsantePositivo, MessageResult pulsanteNegativo, MessageResult pulsanteNeutro, int attributoIcona)
        {
            var risultato = new TaskCompletionSource<MessageResult>();
            var builder = new AlertDialog.Builder(_contesto);
            builder.SetTitle(titolo);
            builder.SetMessage(messaggio);
            builder.SetCancelable(annullabile);
            builder.SetInverseBackgroundForced(sfondoInvertito);
            builder.SetIconAttribute(attributoIcona);

            if (pulsantePositivo != MessageResult.NONE)
            {
                // TrySetResult ignores any later call, so the first tapped result stands.
                builder.SetPositiveButton(pulsantePositivo.ToString(), (s, e) => risultato.TrySetResult(pulsantePositivo));
            }

            if (pulsanteNegativo != MessageResult.NONE)
            {
                builder.SetNegativeButton(pulsanteNegativo.ToString(), (s, e) => risultato.TrySetResult(pulsanteNegativo));
            }

            if (pulsanteNeutro != MessageResult.NONE)
            {
                builder.SetNeutralButton(pulsanteNeutro.ToString(), (s, e) => risultato.TrySetResult(pulsanteNeutro));
            }

            builder.Create().Show();
            return risultato.Task;
        }
    }
}
