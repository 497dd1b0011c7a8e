using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using Infragistics;
using Xunit;

namespace Tests.Framework
{
    public class CommandingTests
    {
        private sealed class RecordingCommand : CommandBase
        {
            public readonly List<object> Runs = new List<object>();

            public override bool CanExecute(object parameter)
            {
                return !"refused".Equals(parameter);
            }

            public override void Execute(object parameter)
            {
                Runs.Add(parameter);
                if ("handles".Equals(parameter))
                    CommandSource.Handled = true;

                base.Execute(parameter);
            }
        }

        private sealed class Source : CommandSource
        {
            public readonly RecordingCommand Recording = new RecordingCommand();

            protected override ICommand ResolveCommand()
            {
                return Recording;
            }
        }

        private sealed class Target : ICommandTarget
        {
            private readonly bool _supports;
            private readonly object _parameter;

            public Target(bool supports, object parameter)
            {
                _supports = supports;
                _parameter = parameter;
            }

            public bool SupportsCommand(ICommand command)
            {
                return _supports;
            }

            public object GetParameter(CommandSource source)
            {
                return _parameter;
            }
        }

        [Fact]
        public void The_command_goes_up_the_targets_until_one_handles_it()
        {
            Source source = new Source();
            ICommand command = source.Command;
            source.Recording.CommandSource = source;

            source.Execute(command, new[]
            {
                new Target(false, "unsupported"),
                new Target(true, "refused"),
                new Target(true, "runs"),
                new Target(true, "handles"),
                new Target(true, "never reached"),
            });

            Assert.Same(command, source.Command);
            Assert.Equal(new object[] { "runs", "handles" }, source.Recording.Runs);
            Assert.True(source.Handled);
        }

        [Fact]
        public void Nullable_enum_text_converts_to_a_member_or_to_no_value()
        {
            NullableEnumTypeConverter<ListSortDirection> converter = new NullableEnumTypeConverter<ListSortDirection>();

            Assert.Equal(ListSortDirection.Descending, converter.ConvertFrom("descending"));
            Assert.Null(converter.ConvertFrom(""));
            Assert.Null(converter.ConvertFrom("null"));
        }
    }
}
