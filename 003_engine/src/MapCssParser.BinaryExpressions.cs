/*
 * Parses the relational, additive and multiplicative levels of MapCSS expressions, each level
 * taking its operands from the level below: comparisons over additive terms, additive over
 * multiplicative, multiplicative over unary. Every rule parses a left operand and picks an
 * alternative from one token of lookahead, guarded by a syntactic predicate. It then builds its
 * AST by queuing tokens and subtrees in ANTLR rewrite streams and assembling them with the helper
 * methods. Additive and multiplicative rules recurse into themselves for the right operand, so
 * chains nest to the right: a + b - c becomes OP_PLUS(a, OP_MINUS(b, c)). While backtracking
 * (state.backtracking > 0), no trees are built, and a mismatch sets state.failed instead of
 * throwing.
 */
using Antlr.Runtime;
using Antlr.Runtime.Tree;

public partial class MapCssParser : Parser
{
	[GrammarRule("relationalExpression")]
	private AstParserRuleReturnScope<object, IToken> relationalExpression()
	{
		AstParserRuleReturnScope<object, IToken> retval = new AstParserRuleReturnScope<object, IToken>();
		retval.Start = input.LT(1);
		object root = null;
		// One token stream per comparison operator; only the stream of the chosen alternative ever
		// receives a token.
		RewriteRuleTokenStream streamLessThan = new RewriteRuleTokenStream(adaptor, "token OP_LT");
		RewriteRuleTokenStream streamLessEqual = new RewriteRuleTokenStream(adaptor, "token OP_LE");
		RewriteRuleTokenStream streamGreaterThan = new RewriteRuleTokenStream(adaptor, "token OP_GT");
		RewriteRuleTokenStream streamGreaterEqual = new RewriteRuleTokenStream(adaptor, "token OP_GE");
		// Holds both operands in order: the left one is added below, and the right one is added by
		// matchComparison, so buildComparisonTree sees left then right.
		RewriteRuleSubtreeStream streamAdditive = new RewriteRuleSubtreeStream(adaptor, "rule additiveExpression");
		try {
			// PushFollow records the follow set used for error recovery inside the callee; each
			// PushFollow must be paired with the PopFollow after the call.
			PushFollow(Follow._additiveExpression_in_relationalExpression5037);
			AstParserRuleReturnScope<object, IToken> leftOperand = additiveExpression();
			PopFollow();
			// state.failed can only be set while speculating, so returning the partial retval here
			// just tells the enclosing predicate that this path does not match.
			if (state.failed) {
				return retval;
			}
			if (state.backtracking == 0) {
				streamAdditive.Add(leftOperand.Tree);
			}

			int alternative;
			int lookahead = input.LA(1);
			// The operator token alone is not enough: the alternative is taken only if the
			// predicate fragment also matches here. If it fails, OP_LT is not in the fall-through
			// set below, so parsing ends in the error branch.
			if (lookahead == OP_LT && EvaluatePredicate(synpred5_MapCss_fragment)) {
				alternative = 1;
			} else if (lookahead == OP_LE && EvaluatePredicate(synpred6_MapCss_fragment)) {
				alternative = 2;
			} else if (lookahead == OP_GT && EvaluatePredicate(synpred7_MapCss_fragment)) {
				alternative = 3;
			} else if (lookahead == OP_GE && EvaluatePredicate(synpred8_MapCss_fragment)) {
				alternative = 4;
			} else if (lookahead == OP_AND || lookahead == OP_EQ || lookahead == OP_NEQ || lookahead == OP_OR
					|| (lookahead >= T__118 && lookahead <= T__119)) {
				alternative = 5;
			} else {
				// While speculating, failure is signalled through state.failed so the outer
				// predicate can try another path; only a real parse throws.
				if (state.backtracking > 0) {
					state.failed = true;
					return retval;
				}
				// Outside backtracking this exception is caught by the handler at the end of this
				// method, so it is reported and recovered here rather than propagating to the
				// caller.
				throw new NoViableAltException(string.Empty, 35, 0, input, 1);
			}

			switch (alternative) {
			case 1:
				if (!matchComparison(OP_LT, Follow._OP_LT_in_relationalExpression5061,
						Follow._additiveExpression_in_relationalExpression5063, streamLessThan, streamAdditive)) {
					return retval;
				}
				if (state.backtracking == 0) {
					root = buildComparisonTree(streamLessThan, streamAdditive);
					retval.Tree = root;
				}
				break;
			case 2:
				if (!matchComparison(OP_LE, Follow._OP_LE_in_relationalExpression5094,
						Follow._additiveExpression_in_relationalExpression5096, streamLessEqual, streamAdditive)) {
					return retval;
				}
				if (state.backtracking == 0) {
					root = buildComparisonTree(streamLessEqual, streamAdditive);
					retval.Tree = root;
				}
				break;
			case 3:
				if (!matchComparison(OP_GT, Follow._OP_GT_in_relationalExpression5127,
						Follow._additiveExpression_in_relationalExpression5129, streamGreaterThan, streamAdditive)) {
					return retval;
				}
				if (state.backtracking == 0) {
					root = buildComparisonTree(streamGreaterThan, streamAdditive);
					retval.Tree = root;
				}
				break;
			case 4:
				if (!matchComparison(OP_GE, Follow._OP_GE_in_relationalExpression5160,
						Follow._additiveExpression_in_relationalExpression5162, streamGreaterEqual, streamAdditive)) {
					return retval;
				}
				if (state.backtracking == 0) {
					root = buildComparisonTree(streamGreaterEqual, streamAdditive);
					retval.Tree = root;
				}
				break;
			case 5:
				if (state.backtracking == 0) {
					// A nil root with one child: RulePostProcessing below collapses it to that
					// child, so a lone operand comes back without a wrapper node.
					root = adaptor.Nil();
					adaptor.AddChild(root, streamAdditive.NextTree());
					retval.Tree = root;
				}
				break;
			}

			// Stop is the last token consumed, which gives the token range assigned to the tree.
			retval.Stop = input.LT(-1);
			if (state.backtracking == 0) {
				retval.Tree = adaptor.RulePostProcessing(root);
				adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
			}
		} catch (RecognitionException re) {
			ReportError(re);
			Recover(input, re);
			// The error node spans from the rule's first token to the last one consumed before or
			// during recovery, so the caller still gets a tree object.
			retval.Tree = adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);
		}
		return retval;
	}

	/// <summary>
	/// Matches an operator token and then one additiveExpression as the right operand, queuing both
	/// in the given streams when not backtracking. It returns false as soon as state.failed is set,
	/// so callers return without building a tree.
	/// </summary>
	private bool matchComparison(int operatorType, BitSet operatorFollow, BitSet operandFollow,
			RewriteRuleTokenStream operatorStream, RewriteRuleSubtreeStream operandStream)
	{
		IToken operatorToken = (IToken)Match(input, operatorType, operatorFollow);
		if (state.failed) {
			return false;
		}
		if (state.backtracking == 0) {
			operatorStream.Add(operatorToken);
		}
		PushFollow(operandFollow);
		AstParserRuleReturnScope<object, IToken> rightOperand = additiveExpression();
		PopFollow();
		if (state.failed) {
			return false;
		}
		if (state.backtracking == 0) {
			operandStream.Add(rightOperand.Tree);
		}
		return true;
	}

	/// <summary>
	/// Makes the queued operator the root and attaches every queued operand as a child in order;
	/// with one left and one right operand, a &lt; b yields (OP_LT a b). An empty operand stream
	/// throws RewriteEarlyExitException.
	/// </summary>
	private object buildComparisonTree(RewriteRuleTokenStream operatorStream, RewriteRuleSubtreeStream operandStream)
	{
		object root = adaptor.Nil();
		object operatorRoot = adaptor.Nil();
		// BecomeRoot over an empty nil node simply makes the operator node the new subtree root.
		operatorRoot = adaptor.BecomeRoot(operatorStream.NextNode(), operatorRoot);
		if (!operandStream.HasNext) {
			throw new RewriteEarlyExitException();
		}
		while (operandStream.HasNext) {
			adaptor.AddChild(operatorRoot, operandStream.NextTree());
		}
		// Rewinds the operand stream's read position after all operands are consumed.
		operandStream.Reset();
		adaptor.AddChild(root, operatorRoot);
		return root;
	}

	[GrammarRule("additiveExpression")]
	private AstParserRuleReturnScope<object, IToken> additiveExpression()
	{
		AstParserRuleReturnScope<object, IToken> retval = new AstParserRuleReturnScope<object, IToken>();
		retval.Start = input.LT(1);
		object root = null;
		RewriteRuleTokenStream streamPlus = new RewriteRuleTokenStream(adaptor, "token OP_PLUS");
		// Stream for the matched minus token; the tree for that alternative uses a newly created
		// OP_MINUS node instead of this token.
		RewriteRuleTokenStream streamMinus = new RewriteRuleTokenStream(adaptor, "token 120");
		RewriteRuleSubtreeStream streamMultiplicative = new RewriteRuleSubtreeStream(adaptor, "rule multiplicativeExpression");
		// Receives the recursive right operand, which is itself an additiveExpression; that
		// recursion is what nests chained operators to the right.
		RewriteRuleSubtreeStream streamAdditive = new RewriteRuleSubtreeStream(adaptor, "rule additiveExpression");
		try {
			PushFollow(Follow._multiplicativeExpression_in_additiveExpression5250);
			AstParserRuleReturnScope<object, IToken> leftOperand = multiplicativeExpression();
			PopFollow();
			if (state.failed) {
				return retval;
			}
			if (state.backtracking == 0) {
				streamMultiplicative.Add(leftOperand.Tree);
			}

			int alternative;
			int lookahead = input.LA(1);
			if (lookahead == OP_PLUS && EvaluatePredicate(synpred9_MapCss_fragment)) {
				alternative = 1;
			} else if (lookahead == T__120 && EvaluatePredicate(synpred10_MapCss_fragment)) {
				alternative = 2;
			} else if (lookahead == OP_AND || lookahead == OP_EQ || (lookahead >= OP_GE && lookahead <= OP_LT)
					|| lookahead == OP_NEQ || lookahead == OP_OR || (lookahead >= T__118 && lookahead <= T__119)) {
				alternative = 3;
			} else {
				if (state.backtracking > 0) {
					state.failed = true;
					return retval;
				}
				throw new NoViableAltException(string.Empty, 36, 0, input, 1);
			}

			switch (alternative) {
			case 1: {
				IToken plusToken = (IToken)Match(input, OP_PLUS, Follow._OP_PLUS_in_additiveExpression5274);
				if (state.failed) {
					return retval;
				}
				if (state.backtracking == 0) {
					streamPlus.Add(plusToken);
				}
				PushFollow(Follow._additiveExpression_in_additiveExpression5277);
				AstParserRuleReturnScope<object, IToken> rightOperand = additiveExpression();
				PopFollow();
				if (state.failed) {
					return retval;
				}
				if (state.backtracking == 0) {
					streamAdditive.Add(rightOperand.Tree);
				}
				if (state.backtracking == 0) {
					// Left operand comes from the multiplicative stream and right from the
					// additive stream; for 1 + 2 + 3 this gives OP_PLUS(1, OP_PLUS(2, 3)).
					root = buildBinaryTree(streamPlus.NextNode(), streamMultiplicative, streamAdditive);
					retval.Tree = root;
				}
				break;
			}
			case 2: {
				IToken minusToken = (IToken)Match(input, T__120, Follow._120_in_additiveExpression5308);
				if (state.failed) {
					return retval;
				}
				if (state.backtracking == 0) {
					streamMinus.Add(minusToken);
				}
				PushFollow(Follow._additiveExpression_in_additiveExpression5311);
				AstParserRuleReturnScope<object, IToken> rightOperand = additiveExpression();
				PopFollow();
				if (state.failed) {
					return retval;
				}
				if (state.backtracking == 0) {
					streamAdditive.Add(rightOperand.Tree);
				}
				if (state.backtracking == 0) {
					// An imaginary OP_MINUS node is created as the root, so the tree's node type
					// differs from the token type T__120 that was matched.
					root = buildBinaryTree(adaptor.Create(OP_MINUS, "OP_MINUS"), streamMultiplicative, streamAdditive);
					retval.Tree = root;
				}
				break;
			}
			case 3:
				if (state.backtracking == 0) {
					root = adaptor.Nil();
					adaptor.AddChild(root, streamMultiplicative.NextTree());
					retval.Tree = root;
				}
				break;
			}

			retval.Stop = input.LT(-1);
			if (state.backtracking == 0) {
				retval.Tree = adaptor.RulePostProcessing(root);
				adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
			}
		} catch (RecognitionException re) {
			ReportError(re);
			Recover(input, re);
			retval.Tree = adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);
		}
		return retval;
	}

	[GrammarRule("multiplicativeExpression")]
	private AstParserRuleReturnScope<object, IToken> multiplicativeExpression()
	{
		AstParserRuleReturnScope<object, IToken> retval = new AstParserRuleReturnScope<object, IToken>();
		retval.Start = input.LT(1);
		object root = null;
		RewriteRuleTokenStream streamMul = new RewriteRuleTokenStream(adaptor, "token OP_MUL");
		RewriteRuleTokenStream streamDiv = new RewriteRuleTokenStream(adaptor, "token DIV");
		RewriteRuleTokenStream streamMod = new RewriteRuleTokenStream(adaptor, "token OP_MOD");
		RewriteRuleSubtreeStream streamUnary = new RewriteRuleSubtreeStream(adaptor, "rule unaryExpression");
		// Receives the recursive right operand built by matchMultiplicative.
		RewriteRuleSubtreeStream streamMultiplicative = new RewriteRuleSubtreeStream(adaptor, "rule multiplicativeExpression");
		try {
			PushFollow(Follow._unaryExpression_in_multiplicativeExpression5400);
			AstParserRuleReturnScope<object, IToken> leftOperand = unaryExpression();
			PopFollow();
			if (state.failed) {
				return retval;
			}
			if (state.backtracking == 0) {
				streamUnary.Add(leftOperand.Tree);
			}

			int alternative;
			int lookahead = input.LA(1);
			if (lookahead == OP_MUL && EvaluatePredicate(synpred11_MapCss_fragment)) {
				alternative = 1;
			} else if (lookahead == DIV && EvaluatePredicate(synpred12_MapCss_fragment)) {
				alternative = 2;
			} else if (lookahead == OP_MOD && EvaluatePredicate(synpred13_MapCss_fragment)) {
				alternative = 3;
			} else if (lookahead == OP_AND || lookahead == OP_EQ || (lookahead >= OP_GE && lookahead <= OP_LT)
					|| lookahead == OP_NEQ || (lookahead >= OP_OR && lookahead <= OP_PLUS)
					|| (lookahead >= T__118 && lookahead <= T__120)) {
				alternative = 4;
			} else {
				if (state.backtracking > 0) {
					state.failed = true;
					return retval;
				}
				throw new NoViableAltException(string.Empty, 37, 0, input, 1);
			}

			switch (alternative) {
			case 1:
				if (!matchMultiplicative(OP_MUL, Follow._OP_MUL_in_multiplicativeExpression5420,
						Follow._multiplicativeExpression_in_multiplicativeExpression5422, streamMul, streamMultiplicative)) {
					return retval;
				}
				if (state.backtracking == 0) {
					// For a * b the tree is OP_MUL(a, b); for a * b * c the right child is the
					// nested product of b and c.
					root = buildBinaryTree(streamMul.NextNode(), streamUnary, streamMultiplicative);
					retval.Tree = root;
				}
				break;
			case 2:
				if (!matchMultiplicative(DIV, Follow._DIV_in_multiplicativeExpression5451,
						Follow._multiplicativeExpression_in_multiplicativeExpression5453, streamDiv, streamMultiplicative)) {
					return retval;
				}
				if (state.backtracking == 0) {
					// As with minus, the matched DIV token is replaced by a created OP_DIV node as
					// the tree root.
					root = buildBinaryTree(adaptor.Create(OP_DIV, "OP_DIV"), streamUnary, streamMultiplicative);
					retval.Tree = root;
				}
				break;
			case 3:
				if (!matchMultiplicative(OP_MOD, Follow._OP_MOD_in_multiplicativeExpression5482,
						Follow._multiplicativeExpression_in_multiplicativeExpression5484, streamMod, streamMultiplicative)) {
					return retval;
				}
				if (state.backtracking == 0) {
					root = buildBinaryTree(streamMod.NextNode(), streamUnary, streamMultiplicative);
					retval.Tree = root;
				}
				break;
			case 4:
				if (state.backtracking == 0) {
					root = adaptor.Nil();
					adaptor.AddChild(root, streamUnary.NextTree());
					retval.Tree = root;
				}
				break;
			}

			retval.Stop = input.LT(-1);
			if (state.backtracking == 0) {
				retval.Tree = adaptor.RulePostProcessing(root);
				adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
			}
		} catch (RecognitionException re) {
			ReportError(re);
			Recover(input, re);
			retval.Tree = adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);
		}
		return retval;
	}

	/// <summary>
	/// Same match-and-queue sequence as matchComparison, but the right operand is parsed by
	/// multiplicativeExpression. Because of that recursion, a * b / c becomes OP_MUL(a, OP_DIV(b,
	/// c)).
	/// </summary>
	private bool matchMultiplicative(int operatorType, BitSet operatorFollow, BitSet operandFollow,
			RewriteRuleTokenStream operatorStream, RewriteRuleSubtreeStream operandStream)
	{
		IToken operatorToken = (IToken)Match(input, operatorType, operatorFollow);
		if (state.failed) {
			return false;
		}
		if (state.backtracking == 0) {
			operatorStream.Add(operatorToken);
		}
		PushFollow(operandFollow);
		AstParserRuleReturnScope<object, IToken> rightOperand = multiplicativeExpression();
		PopFollow();
		if (state.failed) {
			return false;
		}
		if (state.backtracking == 0) {
			operandStream.Add(rightOperand.Tree);
		}
		return true;
	}

	/// <summary>
	/// Builds a node with exactly two children, the left operand first, wrapped in a nil root that
	/// RulePostProcessing removes. Each NextTree call takes the next queued subtree, and the
	/// streams are new for each rule call, so each holds just the one operand of this match.
	/// </summary>
	private object buildBinaryTree(object operatorNode, RewriteRuleSubtreeStream leftStream, RewriteRuleSubtreeStream rightStream)
	{
		object root = adaptor.Nil();
		object operatorRoot = adaptor.Nil();
		operatorRoot = adaptor.BecomeRoot(operatorNode, operatorRoot);
		adaptor.AddChild(operatorRoot, leftStream.NextTree());
		adaptor.AddChild(operatorRoot, rightStream.NextTree());
		adaptor.AddChild(root, operatorRoot);
		return root;
	}
}
