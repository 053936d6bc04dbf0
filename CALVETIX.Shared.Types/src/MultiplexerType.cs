/*
 * Signal roles: a normal signal, a multiplexed signal, or the multiplexer itself.
 */
namespace CALVETIX.Shared.Types {

    public enum MultiplexerType {

        NormalSignal,

        MultiplexedSignal,

        Multiplexer,
    }
}
